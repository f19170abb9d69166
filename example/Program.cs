// The start: does the host's part that Unity's player does. It fills the build order, builds each
// scene as it loads (Scenes.cs) and plays frames from typed commands, printing what the scripts log.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Game
{
    public static void Main(string[] args)
    {
        Open(0, args.Contains("android"));
        Console.WriteLine("Scene " + Player.scenes[0] + ". Commands: wait S, down X Y, move X Y, up, key K, tilt X, click METHOD, pref KEY VALUE, show");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    // A fresh player on the given scene, as on a phone (touch) or in the editor (mouse).
    public static void Open(int scene, bool android = false)
    {
        Player.Reset();
        PlayerPrefs.DeleteAll();
        Debug.lines.Clear();
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor;
        Player.scenes.Clear();
        Player.scenes.Add("MainMenu");
        Player.scenes.Add("Levels");
        for (int level = 1; level <= 10; level++) Player.scenes.Add("Level" + level);
        Player.build = Scenes.Build;
        Player.Load(scene);
    }

    // One command; returns what the scripts logged, and what show prints.
    public static string Run(string command)
    {
        string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) { return float.Parse(word[i], CultureInfo.InvariantCulture); }
        StringBuilder output = new StringBuilder();
        switch (word.FirstOrDefault())
        {
            case "wait": Player.Play(Number(1)); break;
            case "down": Input.Press(Number(1), Number(2)); Player.Step(); break;
            case "move": Input.Move(Number(1), Number(2)); Player.Step(); break;
            case "up": Input.Release(); Player.Step(); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(word[1])); Player.Step(); break;
            case "tilt": Input.acceleration = new Vector3(Number(1), 0, 0); break;
            case "pref": PlayerPrefs.SetInt(word[1], int.Parse(word[2])); break;
            case "click": Click(word[1], output); break;
            case "show": Show(output); break;
            case null: break;
            default: output.AppendLine("unknown command: " + word[0]); break;
        }
        string logged = string.Concat(Debug.lines.Select(line => line + "\n"));
        Debug.lines.Clear();
        return logged + output;
    }

    // What an NGUI button does: calls that public method on the scene's script that has it.
    static void Click(string method, StringBuilder output)
    {
        foreach (MonoBehaviour script in Player.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            MethodInfo target = script.GetType().GetMethod(method, Type.EmptyTypes);
            if (target == null) continue;
            target.Invoke(script, null);
            Player.Step();
            return;
        }
        output.AppendLine("no script has " + method);
    }

    static void Show(StringBuilder output)
    {
        output.AppendLine("scene " + Application.loadedLevel + " " + Player.scenes[Application.loadedLevel]);
        foreach (GameObject o in Player.objects.Where(o => o.activeSelf))
        {
            output.Append(o.name + " " + o.transform.position);
            UILabel label = o.GetComponent<UILabel>();
            WheelCollider wheel = o.GetComponent<WheelCollider>();
            if (label != null) output.Append(" \"" + label.text + "\"");
            if (wheel != null) output.AppendFormat(" motor {0:F1} brake {1:F1} steer {2:F1}", wheel.motorTorque, wheel.brakeTorque, wheel.steerAngle);
            output.AppendLine();
        }
        if (Application.openedURL != null) output.AppendLine("opened " + Application.openedURL);
        if (Application.quit) output.AppendLine("quit");
    }
}
