// The player's commands (wait, click, type, key, swipe, screen), one a line; each returns what it did. The tests drive the same.
using System;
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
        GameObject target;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "wait":
                Wait(float.Parse(words[1]));
                return "waited " + words[1] + " s";
            case "click":
                target = Find(words[1]);
                if (target == null)
                {
                    return "no active " + words[1];
                }
                target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                return "clicked " + words[1];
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
            case "screen":
                StringBuilder text = new StringBuilder();
                Print(GameObject.FindObjectOfType<UIRoot>().transform, 0, text);
                return text.ToString().TrimEnd();
        }
        return "commands: wait SECONDS, click NAME, type NAME TEXT, key KEY, swipe up|right|down|left|tap, screen, quit";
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
        return Find(GameObject.FindObjectOfType<UIRoot>().transform, name) ?? GameObject.Find(name);
    }

    static GameObject Find(Transform t, string name)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return null;
        }
        BoxCollider box = t.GetComponent<BoxCollider>();
        if (t.name == name && (box == null || box.enabled))
        {
            return t.gameObject;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject found = Find(t.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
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
