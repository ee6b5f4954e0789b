// The host's part: starts the game at scene 0 and runs it from commands typed on standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Main()
    {
        Start(0);
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>Sets the engine back to its start and loads the scene with this build index.</summary>
    public static void Start(int scene)
    {
        Engine.Reset();
        SceneManager.builder = Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>Lets that many seconds of game time pass.</summary>
    public static void Run(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds / Time.deltaTime); i > 0 && !Application.quitting; i--) Engine.Frame();
    }

    /// <summary>Runs one typed command: space, wait S, move X Y S, click NAME, hover NAME, where NAME.</summary>
    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        try
        {
            switch (words[0])
            {
                case "": return;
                case "space":
                    Input.Press(KeyCode.Space);
                    Engine.Frame();
                    return;
                case "wait":
                    Run(Number(words[1]));
                    return;
                case "move":
                    string[] move = words[1].Split(' ');
                    Input.SetAxis("Horizontal", Number(move[0]));
                    Input.SetAxis("Vertical", Number(move[1]));
                    Run(Number(move[2]));
                    Input.SetAxis("Horizontal", 0);
                    Input.SetAxis("Vertical", 0);
                    return;
                case "click":
                case "hover":
                case "where":
                    GameObject go = GameObject.Find(words[1].Trim());
                    if (!go) Console.WriteLine("No active object named " + words[1].Trim());
                    else if (words[0] == "where") Console.WriteLine(go.name + " is at " + go.transform.position);
                    else
                    {
                        if (words[0] == "click") Pointer.Click(go);
                        else Pointer.Enter(go);
                        Engine.Frame();
                    }
                    return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { }
        Console.WriteLine("Unknown command: " + line.Trim());
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
