using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Games;
using Stubs;

namespace Example
{
    /// <summary>
    /// Plays Unity's and the phone's part around the scripts: builds the boot object, sends it the
    /// film as the Android side does, and runs frames with the phone held still until the player
    /// asks the phone to quit at the film's end.
    /// Usage: Example PlayInternetMovie|PlayLocalMovie FILM_PATH FILM_SECONDS
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: Example PlayInternetMovie|PlayLocalMovie FILM_PATH FILM_SECONDS");
                return 2;
            }
            string method = args[0], path = args[1];
            float seconds = float.Parse(args[2], CultureInfo.InvariantCulture);
            MethodInfo call = typeof(AppInit).GetMethod(method, new[] { typeof(string) });
            if (call == null)
            {
                Console.Error.WriteLine("AppInit has no method " + method);
                return 2;
            }

            Host.FilmLengths[System.IO.Path.GetFileName(path)] = (int)(seconds * 1000f);
            CinemaScenes.Register();
            AppInit app = CinemaScenes.BuildBoot();
            Host.Frame();
            Console.WriteLine("Android: " + method + "(\"" + path + "\")");
            call.Invoke(app, new object[] { path });

            string shownScene = null;
            float cap = seconds + 10f;
            for (float t = 0f; t < cap && !Host.AndroidCalls.Contains("QuitPlayer"); t += 1f)
            {
                Host.RunUntil(() => Host.AndroidCalls.Contains("QuitPlayer"), 1f);
                if (Host.LoadedScene == null)
                {
                    Console.WriteLine("No scene loaded.");
                    continue;
                }
                if (Host.LoadedScene != shownScene)
                {
                    shownScene = Host.LoadedScene;
                    Console.WriteLine("Scene loaded: " + shownScene);
                    Console.WriteLine("Film opened: " + MyMediaVideoControl.getInstance.mediaControl.m_strFileName);
                }
                MediaPlayerCtrl player = MyMediaVideoControl.getInstance.mediaControl;
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:F0}s  player: {1}", Time.time,
                    player == null ? "closed" : player.GetCurrentState() + " at " + player.GetSeekPosition() + " of " + player.GetDuration() + " ms"));
            }
            Console.WriteLine(Host.AndroidCalls.Contains("QuitPlayer") ? "The player asked the phone to quit: the film is over." : "Stopped at the time cap.");
            return 0;
        }
    }
}
