using System;
using System.Globalization;
using Ixberex;
using UnityEngine;

namespace SydaTia.Example
{
    /// <summary>
    /// The host: what the scene and the player do. Creates the scene's root object (GameMgr),
    /// runs frames of 1/60 s for the given number of seconds (default 3), then quits as the
    /// player does.
    /// </summary>
    public static class Program
    {
        private const float FRAME_TIME = 1f / 60f;

        public static int Main(string[] args)
        {
            float seconds = 3f;
            if (args.Length > 0 && !float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                Console.Error.WriteLine("usage: Example [seconds]");
                return 1;
            }

            new GameObject("GameMgr").AddComponent<GameMgr>();

            int frameCount = (int)Math.Round(seconds / FRAME_TIME);
            for (int i = 0; i < frameCount; ++i)
            {
                Engine.RunFrame(FRAME_TIME);
            }

            Engine.Quit();
            return 0;
        }
    }
}
