/*
 * Runs the game from a console without the Unity editor. Scenes must be registered before
 * Host.Load, because loading a scene calls the builder registered under its name. Each command
 * then drives Host, which runs one or more frames for tap, down, up, key and wait. The show
 * command only prints the active scene's tree and runs no frame.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game in Unity's place: registers the scenes and prefabs, loads start, then reads one
/// command a line from standard input until quit, the end of the input or Application.Quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.path = "PlayerPrefs.txt";
        Scenes.Register();
        Host.Load("start");
        string line;
        // quit is tested before reading, so once a frame sets Host.quit the loop ends without
        // waiting for another line of input.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (word.Length == 0 ? "" : word[0])
            {
                case "tap": Host.Tap(Number(word[1]), Number(word[2])); break;
                case "down": Host.Down(Number(word[1]), Number(word[2])); break;
                case "up": Host.Up(); break;
                // Any word after key is ignored: Escape is the only key sent.
                case "key": Host.Key(KeyCode.Escape); break;
                case "wait": Host.Wait(Number(word[1])); break;
                case "show": Show(); break;
                case "quit": return;
                case "": break;
                default: Console.WriteLine("commands: tap X Y, down X Y, up, key escape, wait S, show, quit"); break;
            }
        }
    }

    static float Number(string word)
    {
        // The invariant culture makes "1.5" parse as one and a half whatever the machine's locale
        // is.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale);
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            Show(root.transform, "");
    }

    /// <summary>
    /// Prints depth first, with children in sibling order. Each line holds the slash-joined path
    /// from the root, so a button's caption shows as Canvas/start/Text.
    /// </summary>
    static void Show(Transform t, string path)
    {
        path += t.gameObject.name;
        string line = "  " + path + " " + t.position;
        if (t.GetComponent<Text>() is Text text)
            line += " text=" + text.text + (text.enabled ? "" : " (disabled)");
        if (t.GetComponent<Image>() is Image image)
            line += " sprite=" + (image.sprite == null ? "none" : image.sprite.name) + (image.enabled ? "" : " (disabled)");
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), path + "/");
    }
}
