// Stand-in for the Unity player (the host program): it makes what the start scene holds ("Driver" with
// LoadingCanvas/Text), adds GameLoader, then runs frames at about 60 a second of real time, feeding the
// input script's keys, mouse, clicks and typing to the engine stand-in, and prints the screen on "dump".
// Settings, from arguments (--name value) or the environment (PLAYER_NAME):
//   platform  WindowsWebPlayer (default) or WindowsEditor ...   url      the page URL (Application.absoluteURL)
//   data      the player's data folder and current directory    seconds  how long to run (default 30)
//   frames    how many frames to run (instead of seconds)       input    the input script file
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, string> settings = ReadSettings(args);
            RuntimePlatform platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Get(settings, "platform", "WindowsWebPlayer"));
            string data = Path.GetFullPath(Get(settings, "data", Path.Combine(Path.GetTempPath(), "player-data")));
            EnginePlayer.Configure(data, platform, Get(settings, "url", ""));
            string input = Get(settings, "input", "");
            InputScript script = new InputScript(input.Length > 0 ? File.ReadAllLines(input) : new string[0]);
            // A file the game writes by a relative path lands in the player's data folder.
            Directory.CreateDirectory(data);
            Directory.SetCurrentDirectory(data);
            int frames = int.Parse(Get(settings, "frames", "0"));
            double seconds = double.Parse(Get(settings, "seconds", "30"), System.Globalization.CultureInfo.InvariantCulture);

            BuildStartScene();
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            for (int frame = 0; ; frame++)
            {
                double now = clock.Elapsed.TotalSeconds;
                if (frames > 0 ? frame >= frames : now >= seconds) break;
                if (script.Finished || EnginePlayer.QuitRequested) break;
                script.Run(now);
                EnginePlayer.Step(frame == 0 ? 1f / 60f : (float)(now - last));
                last = now;
                double next = (frame + 1) / 60.0;
                double wait = next - clock.Elapsed.TotalSeconds;
                if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            return 0;
        }

        // The start scene: the object GameLoader sits on, with the loading text it writes to.
        static void BuildStartScene()
        {
            GameObject driver = new GameObject("Driver");
            GameObject canvas = new GameObject("LoadingCanvas", typeof(RectTransform), typeof(Canvas));
            canvas.transform.SetParent(driver.transform, false);
            GameObject text = new GameObject("Text", typeof(RectTransform), typeof(Text));
            text.transform.SetParent(canvas.transform, false);
            driver.AddComponent<GameLoader>();
        }

        static Dictionary<string, string> ReadSettings(string[] args)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            foreach (string name in new[] { "platform", "url", "data", "seconds", "frames", "input" })
            {
                string v = Environment.GetEnvironmentVariable("PLAYER_" + name.ToUpperInvariant());
                if (!string.IsNullOrEmpty(v)) settings[name] = v;
            }
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i].StartsWith("--")) settings[args[i].Substring(2)] = args[i + 1];
            }
            return settings;
        }

        static string Get(Dictionary<string, string> settings, string name, string fallback)
        {
            string v;
            return settings.TryGetValue(name, out v) ? v : fallback;
        }
    }
}
