using System;

namespace AsterDodge
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Run returns when the game exits, and using then disposes the game.
            using (AsterDodge game = new AsterDodge())
            {
                game.Run();
            }
        }
    }
}
