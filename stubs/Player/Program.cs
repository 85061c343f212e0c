// Stand-in for Unity's player, the host of the app: it starts GameEntry as Unity does, then drives
// the frames, the pointer and the native app's commands from standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MagicFramework.Common;
using MagicFramework.Farmework;
using MagicFramework.Manager.PlatformLayer.Platform;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Options: --platform NAME, --test-gui, --no-smart-ui. Commands: a JSON platform command,
    /// click NAME [#N], press NAME [#N] SECONDS, touch NAME, wait SECONDS, screen.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var entryObject = new GameObject("GameEntry");
            entryObject.SetActive(false);
            var entry = entryObject.AddComponent<GameEntry>();
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--platform")
                {
                    RuntimePlatform platform;
                    if (!Enum.TryParse(args[++i], out platform))
                    {
                        Console.WriteLine("Error: unknown platform " + args[i]);
                        Environment.ExitCode = 1;
                        return;
                    }
                    // Unity's Application.platform is read-only and reports the running device,
                    // whereas this player sets it from the command line.
                    Application.platform = platform;
                }
                entry.IsShowTestGui |= args[i] == "--test-gui";
                entry.IsDisenableAppSmartUi |= args[i] == "--no-smart-ui";
            }
            entryObject.SetActive(true);
            // Unlike Unity's player, which runs frames continuously, frames run here only when a
            // command asks for them, so no game time passes while the player waits for input.
            EngineHost.RunFrame();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                try
                {
                    if (line.Length > 0)
                    {
                        Execute(line);
                    }
                }
                catch (FormatException)
                {
                    Console.WriteLine("Error: expected seconds in " + line);
                }
            }
        }

        private static void Execute(string line)
        {
            if (line.StartsWith("{"))
            {
                try
                {
                    AppFacade.Instance.GetManager<PlatformManager>().RecevieCommond(line);
                }
                catch (Exception e)
                {
                    EngineHost.ReportException(e);
                }
                EngineHost.RunFrame();
                return;
            }
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "click":
                    Click(rest);
                    break;
                case "press":
                    var last = rest.LastIndexOf(' ');
                    var seconds = Seconds(rest.Substring(last + 1));
                    var pressed = rest.Substring(0, Math.Max(last, 0));
                    var target = FindUi(pressed);
                    if (target == null)
                    {
                        Console.WriteLine("Error: no object named " + pressed);
                        break;
                    }
                    Tap(target, null, seconds);
                    break;
                case "touch":
                    var collider = Find(rest).Select(go => go.GetComponent<Collider>()).FirstOrDefault(c => c != null);
                    if (collider == null)
                    {
                        Console.WriteLine("Error: no collider named " + rest);
                    }
                    Tap(null, collider, 0);
                    break;
                case "wait":
                    EngineHost.RunFor(Seconds(rest));
                    break;
                case "screen":
                    Screen();
                    EngineHost.RunFrame();
                    break;
                default:
                    Console.WriteLine("Error: unknown command " + line);
                    EngineHost.RunFrame();
                    break;
            }
        }

        private static float Seconds(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A UI object by name, or the IMGUI button with that label.
        /// </summary>
        private static void Click(string name)
        {
            var target = FindUi(name);
            if (target != null)
            {
                Tap(target, null, 0);
                return;
            }
            EngineHost.PendingGuiClick = name;
            EngineHost.RunFrame();
            if (!EngineHost.GuiDrawn.Contains("GUI Button \"" + name + "\""))
            {
                Console.WriteLine("Error: no object or GUI button named " + name);
            }
        }

        /// <summary>
        /// A frame with the pointer down over the target, the clock run on while it is held, then a
        /// frame with it up.
        /// </summary>
        private static void Tap(GameObject ui, Collider collider, float seconds)
        {
            // Unity finds what is under the pointer by raycasting from a screen position; here the
            // target is set directly, and the pointer going down and coming up each take one
            // frame.
            EngineHost.PointerOverUi = ui;
            EngineHost.PointerOverCollider = collider;
            Input.MouseHeld = ui != null || collider != null;
            EngineHost.RunFrame();
            if (seconds > 0)
            {
                EngineHost.RunFor(seconds);
            }
            Input.MouseHeld = false;
            EngineHost.RunFrame();
            EngineHost.PointerOverUi = null;
            EngineHost.PointerOverCollider = null;
        }

        /// <summary>
        /// `NAME` or `NAME #N`: the Nth active UI object of that name in hierarchy order.
        /// </summary>
        private static GameObject FindUi(string name)
        {
            var index = 1;
            var hash = name.LastIndexOf(" #", StringComparison.Ordinal);
            if (hash >= 0 && int.TryParse(name.Substring(hash + 2), out index))
            {
                name = name.Substring(0, hash);
            }
            else
            {
                index = 1;
            }
            return Find(name).Where(go => go.transform is RectTransform).Skip(index - 1).FirstOrDefault();
        }

        private static IEnumerable<GameObject> Find(string name)
        {
            return EngineHost.AllSceneObjects().Where(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>
        /// The orientation, each active object with what its components show, then the IMGUI
        /// controls drawn in the last frame.
        /// </summary>
        private static void Screen()
        {
            Console.WriteLine("screen " + UnityEngine.Screen.orientation);
            foreach (var root in EngineHost.SceneRoots.ToArray())
            {
                Print(root, 0);
            }
            foreach (var control in EngineHost.GuiDrawn)
            {
                Console.WriteLine(control);
            }
        }

        private static void Print(GameObject go, int depth)
        {
            if (!go.activeSelf)
            {
                return;
            }
            var text = new string(' ', depth * 2) + go.name;
            foreach (var component in go.Components)
            {
                var shown = component.Describe();
                if (shown != null)
                {
                    text += " " + shown;
                }
            }
            var p = go.transform.localPosition;
            if (p != Vector3.zero)
            {
                text += string.Format(CultureInfo.InvariantCulture, " pos=({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z);
            }
            Console.WriteLine(text);
            foreach (var child in go.transform.Children.ToArray())
            {
                Print(child.gameObject, depth + 1);
            }
        }
    }
}
