// The player's commands (wait, click, type, key, swipe, drag, press, screen), one a line; each returns what it did. The tests drive the same.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Commands
{
    // What Unity does with the first scene: its GameManager object wakes
    public static void Boot()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
    }

    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string[] all = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int at = 1;
        string said;
        GameObject target;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "wait":
                Wait(float.Parse(words[1]));
                return "waited " + words[1] + " s";
            case "click":
                // like a finger, a click on the UI reaches only an object with an enabled collider
                target = Named(all, ref at, out said, true);
                if (target == null)
                {
                    return "no active " + said;
                }
                target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                return "clicked " + said;
            case "type":
                target = Find(words[1]);
                if (target == null || target.GetComponent<UIInput>() == null)
                {
                    return "no active input " + words[1];
                }
                target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
                return "typed into " + words[1];
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                return "pressed " + words[1] + " (seen in the next frame)";
            case "swipe":
                // a finger across the screen's middle, a tenth of its width up, right, down or left ("tap" stays put)
                int d = Array.IndexOf(new[] { "up", "right", "down", "left" }, words[1]);
                Vector3 middle = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                Input.Finger(middle, true);
                Wait(0.1f);
                Input.Finger(middle + (d < 0 ? Vector3.zero : new Vector3(Units.DirX[d], Units.DirY[d], 0) * (Screen.width / 10)), false);
                Wait(0.1f);
                return "swiped " + words[1];
            case "drag":
                // a finger down on the main camera's screen point of one object, moved onto another's, up there
                GameObject from = Named(all, ref at, out said);
                if (from == null)
                {
                    return "no active " + said;
                }
                string fromSaid = said;
                target = Named(all, ref at, out said);
                if (target == null)
                {
                    return "no active " + said;
                }
                Input.Finger(Camera.main.WorldToScreenPoint(from.transform.position), true);
                Wait(0.1f);
                Input.Finger(Camera.main.WorldToScreenPoint(target.transform.position), true);
                Wait(0.1f);
                Input.Finger(Camera.main.WorldToScreenPoint(target.transform.position), false);
                Wait(0.1f);
                return "dragged " + fromSaid + " to " + said;
            case "press":
                // a finger held on the main camera's screen point of an object that many seconds, then up there
                target = Named(all, ref at, out said);
                if (target == null || at >= all.Length)
                {
                    return "no active " + said;
                }
                Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
                Input.Finger(point, true);
                Wait(float.Parse(all[at]));
                Input.Finger(point, false);
                Wait(0.1f);
                return "pressed " + said + " for " + all[at] + " s";
            case "screen":
                StringBuilder text = new StringBuilder();
                Print(GameObject.FindObjectOfType<UIRoot>().transform, 0, text);
                return text.ToString().TrimEnd();
        }
        return "commands: wait SECONDS, click NAME [N], type NAME TEXT, key KEY, swipe up|right|down|left|tap, drag NAME [N] NAME [N], press NAME [N] SECONDS, screen, quit";
    }

    // Game time goes on in frames of 0.1 s; between frames the replies of the servers have a moment to come in
    public static void Wait(float seconds)
    {
        for (float left = seconds; left > 0.0001f; left -= 0.1f)
        {
            PlayerLoop.Step(Math.Min(left, 0.1f));
            Thread.Sleep(10);
        }
    }

    // The active object of that name on the UI (one whose collider is off takes no clicks), else anywhere in the scene
    public static GameObject Find(string name)
    {
        return Find(name, 1);
    }

    // The n-th active object of that name: those on the UI first, then those elsewhere in the scene
    public static GameObject Find(string name, int n)
    {
        return Find(name, n, false);
    }

    static GameObject Find(string name, int n, bool touch)
    {
        Transform ui = GameObject.FindObjectOfType<UIRoot>().transform;
        List<GameObject> found = new List<GameObject>();
        Find(ui, name, touch, found);
        if (n == 1 && found.Count == 0)
        {
            GameObject go = GameObject.Find(name);
            return go == null || !touch || go.transform.root != ui.root || Touched(go.transform) ? go : null;
        }
        foreach (GameObject root in PlayerLoop.SceneRoots())
        {
            if (root.transform != ui.root)
            {
                Find(root.transform, name, null, found);
            }
        }
        return n >= 1 && n <= found.Count ? found[n - 1] : null;
    }

    // touch: on the UI, true for a finger (an enabled collider), false for a look (no collider or an enabled one); null off it
    static void Find(Transform t, string name, bool? touch, List<GameObject> found)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        BoxCollider box = t.GetComponent<BoxCollider>();
        if (t.name == name && (touch == null || (box == null ? touch == false : box.enabled)))
        {
            found.Add(t.gameObject);
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Find(t.GetChild(i), name, touch, found);
        }
    }

    // NAME [N] from the word at i on: the N-th active object of that name, the first if no N follows
    static GameObject Named(string[] words, ref int i, out string said, bool touch = false)
    {
        said = i < words.Length ? words[i++] : "";
        int n;
        if (i < words.Length && int.TryParse(words[i], out n))
        {
            said += " " + words[i++];
            return Find(said.Substring(0, said.IndexOf(' ')), n, touch);
        }
        return Find(said, 1, touch);
    }

    static bool Touched(Transform t)
    {
        BoxCollider box = t.GetComponent<BoxCollider>();
        return box != null && box.enabled;
    }

    static void Print(Transform t, int depth, StringBuilder text)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        text.Append(' ', depth * 2).Append(t.name);
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        UIInput input = t.GetComponent<UIInput>();
        if (label != null)
        {
            text.Append(" \"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
        }
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
        {
            text.Append(" [").Append(sprite.spriteName).Append(']');
        }
        if (input != null)
        {
            text.Append(" <").Append(input.value).Append('>');
        }
        text.AppendLine();
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), depth + 1, text);
        }
    }
}
