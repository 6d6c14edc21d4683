using System;

namespace Host
{
    // The start: it will load the "Base" scene and run frames once the game is in the build.
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("host: the game is not yet in the build");
            return 0;
        }
    }
}
