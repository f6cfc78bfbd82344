namespace HeightMaker
{
    using System;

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
            // Dispose releases the graphics device after Run returns.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
