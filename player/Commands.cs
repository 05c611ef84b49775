/*
 * Runs one typed line at a time: Split breaks it into words, the first word picks a command, and
 * names are resolved by a depth-first search of EngineHost.Roots. Click calls a button's listeners
 * directly; tap and drag feed EngineHost.SetTouches one phase per frame. Every command that acts
 * then runs Settle frames, so the next command sees the result. Show prints the hierarchy with
 * positions, sprites, colours and states. Any exception is caught in Run and printed, so a bad
 * line does not end the read loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Core.Enitites;
using Core.StateManagement;

namespace Player
{
    /// <summary>Turns typed commands into button presses, touches and frames, and prints the scene.</summary>
    public static class Commands
    {
        const int Settle = 35;            // frames after a click, tap or drag (0.7 s, a ground hit's bounce)
        const float FrameTime = 0.02f;

        public static void Run(string line)
        {
            // A null line is treated as empty, so it yields no words and the line is ignored.
            var a = Split(line ?? "");
            // Blank lines and lines whose first word starts with # are skipped, so command scripts
            // can carry remarks.
            if (a.Count == 0 || a[0].StartsWith("#")) return;
            try
            {
                switch (a[0])
                {
                    case "click": Click(Need(a, 1, "click BUTTON")); break;
                    case "tap": Tap(Need(a, 1, "tap NAME")); break;
                    case "drag": Drag(a); break;
                    // Seconds become whole frames, e.g. "wait 1.5" gives 1.5 / 0.02 = 75 frames; a
                    // negative or unparsable value throws before any frame runs.
                    case "wait": Frames(Steps(Num(Need(a, 1, "wait SECONDS")[1]))); break;
                    case "show": Show(a); break;
                    default: throw new ArgumentException("unknown command '" + a[0] + "' (click, tap, drag, wait, show)");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }

        /// <summary>An object of the scene by name or by path ("Officer/Body/Head"), inactive ones too.</summary>
        public static GameObject Find(string nameOrPath)
        {
            // A name without slashes is a one-part path, so it matches the first object of that
            // name at any depth.
            var parts = nameOrPath.Split('/');
            foreach (var root in EngineHost.Roots)
            {
                // Roots are searched in order and the first hit wins, so a duplicate name later in
                // the scene is never reached.
                var g = Find(root.transform, parts);
                if (g) return g;
            }
            return null;
        }

        static GameObject Find(Transform t, string[] parts)
        {
            // When a node's name matches the first part, the rest of the path is looked up below
            // it with Transform.Find; if that fails, the search goes on through its children, so a
            // later "Officer" can still supply "Officer/Body/Head".
            if (t.name == parts[0])
            {
                var f = parts.Length == 1 ? t : t.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (f) return f.gameObject;
            }
            foreach (Transform c in t)
            {
                var g = Find(c, parts);
                if (g) return g;
            }
            return null;
        }

        static GameObject Get(string name) => Find(name) ?? throw new ArgumentException("no object named '" + name + "'");

        static List<string> Split(string line)
        {
            // Words split by blanks; "double quotes" keep a name with spaces together.
            var r = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (var ch in line.Trim())
            {
                // A quote toggles quoting and counts as content, so `""` still yields an empty
                // word; e.g. `tap "Holding State"` gives ["tap", "Holding State"].
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(ch) && !quoted) { if (any) r.Add(sb.ToString()); sb.Clear(); any = false; }
                else { sb.Append(ch); any = true; }
            }
            if (any) r.Add(sb.ToString());
            return r;
        }

        static List<string> Need(List<string> a, int n, string usage)
        {
            // The words from index n on are joined back into a[n]; drag is left alone because its
            // target and seconds are separate words.
            if (a.Count <= n) throw new ArgumentException("usage: " + usage);
            // A name given in several words without quotes ("show Officer/Body/Holding State").
            if (a[0] != "drag" && a.Count > n + 1) a[n] = string.Join(" ", a.GetRange(n, a.Count - n));
            return a;
        }

        static float Num(string s)
        {
            // Parsing uses the invariant culture, so "0.5" is read the same on every system
            // locale; negative values are refused.
            if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) || v < 0)
                throw new ArgumentException("not a number of seconds: '" + s + "'");
            return v;
        }

        /// <summary>
        /// Rounded to the nearest frame, e.g. 0.5 s / 0.02 = 25; 0.01 s gives 0.5 and rounds to 0
        /// frames.
        /// </summary>
        static int Steps(float seconds) => Mathf.RoundToInt(seconds / FrameTime);

        static void Frames(int n)
        {
            for (int i = 0; i < n; i++) EngineHost.Frame();
        }

        static void Click(List<string> a)
        {
            var g = Get(a[1]);
            var b = g.GetComponent<Button>() ?? throw new ArgumentException("'" + a[1] + "' is not a button");
            // The listeners are invoked without any touch; a disabled or inactive button is only
            // reported, and the Settle frames still run.
            if (b.enabled && g.activeInHierarchy) b.onClick.Invoke();
            else Console.WriteLine("click: '" + a[1] + "' is not enabled");
            Frames(Settle);
        }

        /// <summary>The centre of a thing's touch area: its TouchCollider, else its collider, else its position.</summary>
        static Vector3 Centre(GameObject g)
        {
            var io = g.GetComponent<IObject>();
            // With an IObject only its TouchCollider counts; without one the object's own
            // BoxCollider2D is used, and a missing box falls back to the transform position.
            var box = io ? io.TouchCollider : g.GetComponent<BoxCollider2D>();
            return box ? box.bounds.center : g.transform.position;
        }

        static Vector2 Screen(Vector3 world) => (Vector2)Camera.main.WorldToScreenPoint(world);

        static void Touch(Vector2 at, TouchPhase phase)
        {
            // Each call sets a single touch with finger 0 and advances one frame, so every phase
            // is seen in a frame of its own.
            EngineHost.SetTouches(new Touch { fingerId = 0, position = at, phase = phase });
            EngineHost.Frame();
        }

        static void Tap(List<string> a)
        {
            var at = Screen(Centre(Get(a[1])));
            Touch(at, TouchPhase.Began);
            Touch(at, TouchPhase.Ended);
            Frames(Settle);
        }

        static void Drag(List<string> a)
        {
            if (a.Count < 3 || a.Count > 4) throw new ArgumentException("usage: drag NAME TARGET [SECONDS]");
            var from = Screen(Centre(Get(a[1])));
            Vector2 to;
            var xy = a[2].Split(',');
            // A target of two comma-separated numbers is a world point, e.g. "drag Coin 1.5,-3"
            // aims at (1.5, -3, 0); anything else is looked up as a name.
            if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
                to = Screen(new Vector3(x, y, 0));
            else
                to = Screen(Centre(Get(a[2])));
            // Without SECONDS the finger rests 0.5 s, which is 25 Stationary frames before
            // release.
            int hold = Steps(a.Count == 4 ? Num(a[3]) : 0.5f);

            Touch(from, TouchPhase.Began);
            // Starting at 1 makes the first move already 1/25 of the way and the 25th land exactly
            // on the target, so a drag costs 1 + 25 + hold + 1 frames plus Settle.
            for (int i = 1; i <= 25; i++) Touch(Vector2.Lerp(from, to, i / 25f), TouchPhase.Moved);
            for (int i = 0; i < hold; i++) Touch(to, TouchPhase.Stationary);
            Touch(to, TouchPhase.Ended);
            Frames(Settle);
        }

        static void Show(List<string> a)
        {
            if (a.Count > 1) Show(Get(Need(a, 1, "show [NAME]")[1]).transform, 0);
            else foreach (var root in EngineHost.Roots) Show(root.transform, 0);
        }

        /// <summary>
        /// Values under 0.005 in size print as 0.00, so a tiny negative such as -0.004 does not
        /// show up as "-0.00".
        /// </summary>
        static string F(float v) => (Math.Abs(v) < 0.005f ? 0f : v).ToString("0.00", CultureInfo.InvariantCulture);

        static string Col(Color c) => "(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")";

        static void Show(Transform t, int depth)
        {
            var sb = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
            // An inactive object prints only its name with (off), and its children are not listed.
            if (!t.gameObject.activeSelf)
            {
                Console.WriteLine(sb.Append(" (off)"));
                return;
            }
            // World position, so a child's line shows where it is in the room, not its local
            // offset.
            var p = t.position;
            sb.Append(" (").Append(F(p.x)).Append(", ").Append(F(p.y)).Append(", ").Append(F(p.z)).Append(')');
            var sr = t.GetComponent<SpriteRenderer>();
            if (sr && sr.sprite) sb.Append(" sprite=").Append(sr.sprite.name);
            // The colour is listed only when it differs from white.
            if (sr && !sr.color.Equals(Color.white)) sb.Append(" color=").Append(Col(sr.color));
            var img = t.GetComponent<Image>();
            if (img && img.sprite) sb.Append(" sprite=").Append(img.sprite.name);
            if (img && !img.color.Equals(Color.white)) sb.Append(" color=").Append(Col(img.color));
            var an = t.GetComponent<Animator>();
            if (an && an.state != null) sb.Append(" anim=").Append(an.state);
            var sm = t.GetComponent<StateManager>();
            if (sm && sm.currentState) sb.Append(" state=").Append(sm.currentState.name);
            Console.WriteLine(sb);
            foreach (Transform c in t) Show(c, depth + 1);
        }
    }
}
