using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: runs the game from the "Base" scene on scripted input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "smartglass") return SmartGlassExample.Run(args);
            HostGame.Start(SwordyLevels.OctopusArena);
            HostGame.Run(120);
            HostGame.AttachPad();
            HostGame.Run(60);
            return 0;
        }
    }
}
