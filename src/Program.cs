namespace OpenSea
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the game.
        /// </summary>
        static void Main(string[] args)
        {
            using (Engine game = new Engine())
            {
                game.Run();
            }
        }
    }
}
