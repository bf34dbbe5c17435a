// The start program. Unity's scene files are not in the source: Scene.Build makes the scene in
// code from the game's classes, the stand-in engine wakes it, and then frames run as the typed
// commands ask (see the README).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Screens;
using Assets.Scripts.System.Events.Bases;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.Constants.Enums;
using UnityEngine;

namespace Start
{
    public static class Program
    {
        private const string Usage = "commands: down NAME [VALUE] | up NAME | press NAME [VALUE] | wait SECONDS | mouse X Y | click | show   (NAME: "
                                     + "Horizontal, Vertical, Action, Cancel, Shrink, Slow, Bomb)";

        private static TextWriter output;
        private static string lastLine;
        private static int repeats;

        public static int Main(string[] args)
        {
            output = Console.Out;
            Debug.Out = new LineCollapser();
            Scene.Build();
            ListenToEveryEvent();
            EngineLoop.LoadScene();
            string line;
            while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Run(line.Trim());
                Flush();
            }
            // The end of the input closes the game as Application.Quit does.
            EngineLoop.Quit();
            Flush();
            return 0;
        }

        private static void Run(string line)
        {
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            float number;
            try
            {
                switch (words[0])
                {
                    case "down" when words.Length >= 2:
                        Input.SetAxis(words[1], words.Length > 2 ? Parse(words[2]) : 1);
                        Frames(1);
                        return;
                    case "up" when words.Length == 2:
                        Input.SetAxis(words[1], 0);
                        Frames(1);
                        return;
                    case "press" when words.Length >= 2:
                        Input.SetAxis(words[1], words.Length > 2 ? Parse(words[2]) : 1);
                        Frames(2);
                        Input.SetAxis(words[1], 0);
                        Frames(1);
                        return;
                    case "wait" when words.Length == 2 && (number = Parse(words[1])) >= 0:
                        Frames((int) Math.Round(number / Time.deltaTime));
                        return;
                    case "mouse" when words.Length == 3:
                        Input.SetMousePosition(Parse(words[1]), Parse(words[2]));
                        Frames(1);
                        return;
                    case "click" when words.Length == 1:
                        Input.SetMouseButton(0, true);
                        Frames(1);
                        Input.SetMouseButton(0, false);
                        Frames(1);
                        return;
                    case "show" when words.Length == 1:
                        Show();
                        return;
                }
            }
            catch (ArgumentException)
            {
            }
            catch (FormatException)
            {
            }
            Say(Usage);
        }

        private static float Parse(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        private static void Frames(int count)
        {
            for (var i = 0; i < count && !EngineLoop.QuitRequested; i++) EngineLoop.Frame();
        }

        #region output

        private static void Say(string line)
        {
            if (line == lastLine)
            {
                repeats++;
                return;
            }
            Flush();
            lastLine = line;
            output.WriteLine(line);
        }

        // Runs of the same line (a sound or an event repeated every frame) print once, with a count.
        private static void Flush()
        {
            if (repeats > 0) output.WriteLine("  (x" + (repeats + 1) + ")");
            repeats = 0;
            lastLine = null;
        }

        private sealed class LineCollapser : TextWriter
        {
            public override System.Text.Encoding Encoding { get { return System.Text.Encoding.UTF8; } }
            public override void WriteLine(string value) { Say(value); }
        }

        // Every game event is printed as it is raised, with its plain fields.
        private static void ListenToEveryEvent()
        {
            var listen = typeof(Program).GetMethod(nameof(Listen), BindingFlags.NonPublic | BindingFlags.Static);
            foreach (var type in typeof(EventsManager).Assembly.GetTypes()
                                                      .Where(t => typeof(GameEventBase).IsAssignableFrom(t) && !t.IsAbstract
                                                                  && !t.Namespace.EndsWith(".Input") && !t.Namespace.EndsWith(".Clicks")))
            {
                listen.MakeGenericMethod(type).Invoke(null, null);
            }
        }

        private static void Listen<T>() where T : GameEventBase
        {
            EventsManager.Listener<T>(AddOrRemove.Add, e => Say("event " + Describe(e)));
        }

        private static string Describe(object e)
        {
            var text = e.GetType().Name;
            foreach (var member in e.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                object value;
                if (member.Name == "Sender" && e is AnonymousGameEventBase) continue;
                if (member is FieldInfo f) value = f.GetValue(e);
                else if (member is PropertyInfo p && p.GetIndexParameters().Length == 0 && p.CanRead) value = p.GetValue(e);
                else continue;
                if (value is GameScreenBase screen) value = screen.ScreenType;
                if (value is Enum || value is string || value is bool || value is int || value is float)
                {
                    text += " " + member.Name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
            return text;
        }

        // The current screen, then every shown sprite and text, and each playing particle system, under its root.
        private static void Show()
        {
            var screen = ScreensManager.CurrentScreen;
            Say("screen " + (screen == null ? "none" : screen.ScreenType.ToString()) + "  time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
            if (screen == null) return;
            foreach (var go in EngineLoop.SceneObjects().Where(o => o.activeInHierarchy && o.transform.IsChildOf(screen.transform.parent)))
            {
                var renderer = go.GetComponent<Renderer>();
                if (renderer != null && !renderer.enabled) continue;
                var p = go.transform.position;
                var where = string.Format(CultureInfo.InvariantCulture, "  {0} ({1:F0}, {2:F0})", Path(go), p.x, p.y);
                var text = go.GetComponent<DynamicText>();
                var sprite = go.GetComponent<tk2dSprite>();
                if (text != null) Say(where + " text \"" + text.text + "\" " + Colour(text.color));
                if (sprite != null)
                {
                    var s = Vector3.Scale(go.transform.lossyScale, sprite.scale);
                    var angle = (go.transform.eulerAngles.z % 360).ToString("0.#", CultureInfo.InvariantCulture);
                    Say(where + " sprite " + (sprite.spriteName ?? go.name) + " " + Colour(sprite.color)
                        + string.Format(CultureInfo.InvariantCulture, " scale ({0:0.##}, {1:0.##})", s.x, s.y)
                        + (angle == "0" || angle == "-0" ? "" : " angle " + angle));
                }
                var particles = go.GetComponent<ParticleSystem>();
                if (particles != null && particles.isPlaying) Say(where + " particles playing");
            }
        }

        private static string Path(GameObject go)
        {
            var t = go.transform;
            return t.parent == null || t.parent.parent == null ? go.name : Path(t.parent.gameObject) + "/" + go.name;
        }

        private static string Colour(Color c)
        {
            Color32 c32 = c;
            return "rgba(" + c32.r + "," + c32.g + "," + c32.b + "," + c32.a + ")";
        }

        #endregion
    }
}
