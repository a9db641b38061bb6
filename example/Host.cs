/*
 * Drives the game from text commands in the engine's place. Start installs Scenes.Build as the
 * scene builder, loads scene 0 and runs one frame. Main then hands each standard-input line to Run
 * until input ends. Run turns a command into engine calls: a button press, mouse down or up at a
 * point, a number of frames for a wait, a printout of the object tree through Show, or the
 * scripts' gizmo drawing. Press, down and up each end with one Step, so their effect is applied in
 * a frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The start: plays the engine's part. It builds scene 0, then reads commands from standard
    /// input, one a line, and runs frames for them.
    /// </summary>
    public static class Host
    {
        public static void Main()
        {
            Start();
            string line;
            while ((line = Console.ReadLine()) != null)
                Run(line);
        }

        public static void Start()
        {
            EngineHost.SetSceneBuilder(Scenes.Build);
            SceneManager.LoadScene(0);
            // This one Step runs the Start calls of scene 0's scripts, so the main menu has loaded
            // the saved state before the first command is read.
            EngineHost.Step();
        }

        public static void Run(string line)
        {
            // Splits into at most two parts, the command word and the rest, so "down 3 -1" gives
            // "down" and "3 -1"; press, down, up and wait read words[1], so they need an argument.
            var words = line.Trim().Split(' ', 2);
            // Reads the two numbers after the command as x and y, so "down 3.5 -1" gives (3.5,
            // -1).
            Vector3 At() => new Vector3(Number(words[1].Split(' ')[0]), Number(words[1].Split(' ')[1]));
            switch (words[0])
            {
                case "press":
                    // Press refuses an unknown, inactive or non-interactable button; a frame still
                    // runs after the message.
                    if (!EngineHost.Press(words[1]))
                        Console.WriteLine("cannot press " + words[1]);
                    EngineHost.Step();
                    break;
                case "down":
                case "up":
                    // The Input stub turns the change of held state into its down or up flag,
                    // which lasts only for this Step.
                    EngineHost.SetMouse(At(), words[0] == "down");
                    EngineHost.Step();
                    break;
                case "wait":
                    // Seconds times 50, rounded, is the frame count: "wait 1.5" runs 75 frames,
                    // and zero or a negative number runs none.
                    for (int i = (int)Math.Round(Number(words[1]) * 50); i > 0; i--)
                        EngineHost.Step();
                    break;
                case "show":
                    foreach (var root in EngineHost.Roots())
                        Show(root, 0);
                    break;
                case "gizmos":
                    // Looks up OnDrawGizmos, public or not, on each script in every root's tree;
                    // scripts without one are skipped by the ?. call.
                    foreach (var script in EngineHost.Roots().SelectMany(r => r.transform.GetComponentsInChildren<MonoBehaviour>()))
                        script.GetType().GetMethod("OnDrawGizmos", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(script, null);
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("commands: press NAME, down X Y, up X Y, wait S, show, gizmos");
                    break;
            }
        }

        /// <summary>
        /// InvariantCulture makes "1.5" parse the same on any machine's locale; text that is not a
        /// number throws.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static void Show(GameObject go, int depth)
        {
            // Two spaces of indent for each level of depth, then one part for each component
            // found, as in "lblResult text="Won" color=red".
            string line = new string(' ', depth * 2) + go.name;
            if (!go.activeSelf) line += " inactive";
            var text = go.GetComponent<Text>();
            if (text != null) line += " text=\"" + text.text + "\"" + (text.color == Color.red ? " color=red" : "");
            var sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
            if (sprite != null) line += " sprite=" + sprite.name;
            // Comparing with false skips objects with no Button, where the ?. gives null.
            if (go.GetComponent<Button>()?.interactable == false) line += " interactable=false";
            var audio = go.GetComponent<AudioSource>();
            if (audio != null) line += " mute=" + audio.mute.ToString().ToLower();
            // A position is printed only for objects with a sprite renderer, circle collider or
            // camera, as x and y.
            if (go.GetComponent<SpriteRenderer>() != null || go.GetComponent<CircleCollider2D>() != null || go.GetComponent<Camera>() != null)
                line += " at=" + (Vector2)go.transform.position;
            Console.WriteLine(line);
            foreach (var child in EngineHost.Children(go))
                Show(child, depth + 1);
        }
    }
}
