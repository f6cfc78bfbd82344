using System;

namespace NormalMaker
{
    /// <summary>
    /// The main class.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Runs the game loop and disposes the game when it exits.
            using (var game = new Game1())
                game.Run();
        }
    }
}
