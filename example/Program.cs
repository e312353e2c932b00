using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the scene, runs frames at a fixed frame time and turns one
/// command a line from standard input into the player's input. PlayerPrefs live in
/// playerprefs.txt in the working folder.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.path = "playerprefs.txt";
        PlayerPrefs.Load();
        GameScene.Build();
        EngineHost.Step(GameScene.FrameTime);

        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "press":
                    Press(words[1], words.Length > 2 ? int.Parse(words[2]) : -1);
                    Run(GameScene.FrameTime);
                    break;
                case "touch":
                    Vector3 world = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    Input.Hold(Camera.main.WorldToScreenPoint(world));
                    break;
                case "release":
                    Input.Release();
                    break;
                case "key" when words[1] == "escape":
                    Input.PressKey(KeyCode.Escape);
                    Run(GameScene.FrameTime);
                    break;
                case "wait":
                    Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>Runs frames of that frame time for that long, at least one, until the game quits.</summary>
    public static void Run(float seconds, float frameTime = GameScene.FrameTime)
    {
        for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / frameTime)) && !Application.quitRequested; frame++)
        {
            EngineHost.Step(frameTime);
        }
    }

    /// <summary>Presses the active button of that name, or the shop's item at index on ShipPanel or ColorPanel.</summary>
    public static void Press(string name, int index)
    {
        GameObject target = GameObject.Find(name);
        if (target != null && index >= 0) target = target.transform.GetChild(index).gameObject;
        Button button = target?.GetComponent<Button>();
        if (button == null) Console.WriteLine("no active button " + name);
        else button.onClick.Invoke();
    }

    private static void Show()
    {
        foreach (GameObject go in EngineHost.ActiveObjects())
        {
            if (go.GetComponent<Text>() is Text text) Console.WriteLine($"  {go.name}: \"{text.text.Replace("\n", "\\n")}\"");
            if (go.GetComponent<Image>() is Image image) Console.WriteLine($"  {go.name}: image {image.sprite?.name ?? "none"} {image.color}");
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && sprite.enabled)
            {
                Console.WriteLine($"  {go.name}: sprite {sprite.sprite?.name} at {go.transform.position} scale {go.transform.localScale} {sprite.color}");
            }
        }
    }
}
