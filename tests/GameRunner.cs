using System;
using System.Windows.Forms;
using Microsoft.Xna.Framework;

// Both programs' forms measure fonts through libgdiplus, which crashes when two threads do so at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class GameRunner
{
    /// <summary>
    /// Runs the game's loop and closes the form once the loop is idle; true when Run then returned
    /// by itself, false when a guard had to end it after ten seconds.
    /// </summary>
    public static bool RunUntilClosed(Game game, Form form)
    {
        bool ended = true;
        EventHandler close = null;
        close = (sender, e) => { Application.Idle -= close; form.Close(); };
        Application.Idle += close;
        Timer guard = new Timer { Interval = 10000 };
        guard.Tick += (sender, e) => { guard.Stop(); ended = false; game.Exit(); };
        guard.Start();

        game.Run();

        guard.Stop();
        return ended;
    }
}
