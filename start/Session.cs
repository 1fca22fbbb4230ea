// A player's session at the console (the start's part, not a Unity API): each command is what a finger
// or the device does, then the frame loop runs on; `show` prints the dialogs and tips on screen with their texts.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Pointer = StandIn.Pointer;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Start
{
    public class Session
    {
        public const float Frame = 1f / 60f;
        readonly TextWriter output;
        public bool Quitted { get; private set; }

        public Session(TextWriter output) { this.output = output; }

        /// <summary>Runs scene Loading until it has activated scene Game5.</summary>
        public void Boot()
        {
            Engine.Reset();
            Scene.Reset();
            DeviceSdk.Install();
            SceneManager.RegisterScene("Game5", Game5.Build);
            Game5.BuildLoading();
            var percent = Scene.Find(Engine.Roots.First().transform, "percent")?.GetComponent<Text>();
            string shown = null;
            for (int i = 0; i < 60 * 60 && !Game5.Built; i++)
            {
                Engine.Step(Frame);
                if (percent && percent.text != shown) output.WriteLine(shown = percent.text);
            }
            Engine.Step(Frame);
            output.WriteLine(Game5.Built ? "scene Game5 is active" : "scene Game5 did not load");
            output.WriteLine(Screen());
        }

        /// <summary>Does one typed command; false once the player quits.</summary>
        public bool Command(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            string before = Screen();
            switch (parts[0])
            {
                case "press": Press(Arg(parts, 1)); Engine.Step(Frame); break;
                case "drag": Drag(Arg(parts, 1), Arg(parts, 2)); Engine.Step(Frame); break;
                case "type": Type(Arg(parts, 1), parts.Length > 2 ? parts[2] : ""); Engine.Step(Frame); break;
                case "tap": Touches.Tap(); break;
                case "swipe": Touches.Swipe(Arg(parts, 1)); break;
                case "hold": Touches.Hold(Seconds(Arg(parts, 1))); break;
                case "back": Call("SDKTool", "_instan", "ExitAndroid"); Engine.Step(Frame); break;
                case "wait": Engine.Run(Seconds(Arg(parts, 1)), Frame); break;
                case "show": output.WriteLine(Show()); return true;
                case "quit": return false;
                default: output.WriteLine("commands: press PATH | drag FROM TO | tap | swipe left|right|up | hold SECONDS | type PATH TEXT | back | wait SECONDS | show | quit"); return true;
            }
            string after = Screen();
            if (after != before) output.WriteLine(after);
            return !Application.QuitRequested;
        }

        /// <summary>The game ends as on a device: every object is disabled and destroyed.</summary>
        public void Quit()
        {
            if (Quitted) return;
            Quitted = true;
            Engine.Quit();
        }

        static string Arg(string[] parts, int i) => parts.Length > i ? parts[i] : "";
        static float Seconds(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 1f;

        void Press(string path)
        {
            var g = GameObject.Find(path);
            if (g == null) output.WriteLine($"nothing to press at {path}");
            else if (!Pointer.Click(g)) output.WriteLine($"{path} is not a button");
        }

        void Drag(string from, string to)
        {
            var a = GameObject.Find(from);
            var b = GameObject.Find(to);
            if (a == null || b == null) { output.WriteLine($"nothing to drag at {(a == null ? from : to)}"); return; }
            Pointer.Drag(a, b);
        }

        void Type(string path, string text)
        {
            var field = GameObject.Find(path)?.GetComponent<InputField>();
            if (field == null) { output.WriteLine($"no input field at {path}"); return; }
            field.text = text;
        }

        /// <summary>Calls a method of a game singleton by name (the device's part, such as the back key).</summary>
        public static void Call(string className, string instanceField, string method)
        {
            var type = Scene.Class(className);
            var instance = type?.GetField(instanceField, BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
            type?.GetMethod(method)?.Invoke(instance, null);
        }

        static GameObject Canvas => GameObject.Find("Canvas_UI");

        /// <summary>One line: the dialogs and tips now on screen.</summary>
        public string Screen()
        {
            var canvas = Canvas;
            if (canvas == null) return "screen: " + string.Join(", ", Engine.Roots.Where(r => r.activeSelf).Select(r => r.name));
            return "screen: " + string.Join(", ", OnScreen(canvas).Select(t => t.name));
        }

        /// <summary>The dialogs and tips on screen, each with the texts it shows.</summary>
        public string Show()
        {
            var canvas = Canvas;
            if (canvas == null) return Screen();
            var w = new StringWriter();
            foreach (var dlg in OnScreen(canvas))
            {
                w.WriteLine($"[{dlg.name}]");
                foreach (var text in dlg.GetComponentsInChildren<Text>())
                    if (!string.IsNullOrEmpty(text.text))
                        w.WriteLine($"  {Relative(text.transform, dlg)}: {text.text}");
            }
            return w.ToString().TrimEnd();
        }

        /// <summary>The dialogs, tips and panels of Canvas_UI that are showing.</summary>
        static Transform[] OnScreen(GameObject canvas) =>
            canvas.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && Game5.Screens.Contains(t.name)).ToArray();

        static string Relative(Transform t, Transform root) => t == root || t.parent == null ? t.name : (t.parent == root ? t.name : Relative(t.parent, root) + "/" + t.name);
    }
}
