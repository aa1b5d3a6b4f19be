namespace zenriZo
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (XNAseries4.Game1 game = new XNAseries4.Game1())
            {
                game.Run();
            }
        }
    }
#endif
}
