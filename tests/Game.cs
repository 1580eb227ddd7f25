using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MyPublic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game as a fresh install would, on example/'s scenes, and plays it: taps at the
/// points where example/ lays out the buttons, frames of time, and the fruit placed in the head's
/// path where chance would decide.
/// </summary>
static class Game
{
    static readonly string Prefs = Path.Combine(Path.GetTempPath(), "snake-tests-PlayerPrefs.txt");
    public static StringWriter Log;
    // PublicValue as the program starts it, put back at each launch.
    static readonly Dictionary<FieldInfo, object> Initial = typeof(PublicValue).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));

    static Game()
    {
        Scenes.Register();
    }

    /// <summary>PublicValue as at launch, nothing saved but what is given, the start screen.</summary>
    public static void Launch(params (string key, int value)[] saved)
    {
        Host.Reset();
        File.Delete(Prefs);
        PlayerPrefs.path = Prefs;
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        foreach (var (field, value) in Initial)
            field.SetValue(null, value is Array array ? array.Clone() : value is List<string> ? new List<string>() : value);
        Console.SetOut(Log = new StringWriter());
        Host.Load("start");
    }

    /// <summary>From the start screen, once its start button answers, to the level picker.</summary>
    public static void Picker()
    {
        Host.Wait(0.3f);
        Host.Tap(0, 100);
    }

    /// <summary>From the start screen: the picker, then level n, played until the snake has moved.</summary>
    public static void Play(int level)
    {
        Picker();
        Host.Tap((level - 1) % 3 * 250 - 250, 300 - (level - 1) / 3 * 250);
        Xunit.Assert.Equal("level1", Scene);
        Moves(1);
        // Out of the paths that the tests play, until a test places it.
        GameObject.Find("FoodRoot").transform.GetChild(0).localPosition = new Vector3(-5 * 53, 5 * 53 + 26.5f, 0);
    }

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

    public static string Area(string name) => Text("Canvas/ControlPanel/GameArea/" + name);

    public static Transform Head => GameObject.Find("SnackRoot").transform.GetChild(0);

    public static int BodyLength => GameObject.Find("SnackRoot").transform.childCount - 1;

    public static (int x, int y) Cell(Transform t) => ((int)Math.Round(t.localPosition.x / 53), (int)Math.Round((t.localPosition.y - 26.5f) / 53));

    /// <summary>The cell the head moves to next: away from the first body segment, across a wall.</summary>
    public static (int x, int y) Ahead()
    {
        var (hx, hy) = Cell(Head);
        var (bx, by) = Cell(GameObject.Find("SnackRoot").transform.GetChild(1));
        int dx = Math.Sign(hx - bx) * (Math.Abs(hx - bx) > 1 ? -1 : 1), dy = Math.Sign(hy - by) * (Math.Abs(hy - by) > 1 ? -1 : 1);
        return ((hx + dx + 19) % 13 - 6, (hy + dy + 27) % 18 - 9);
    }

    // Fruit types, in the order of FoodCreator's name table and prefabs.
    public const int Plain = 0, Quick = 1, Slow = 2, Nodie = 3, Opposite = 4, Reverse = 5;

    /// <summary>Puts a fruit of the type in the head's path, in place of the one on the field, and plays until it is eaten.</summary>
    public static void Feed(int type)
    {
        string before = Area("进度");
        Transform foods = GameObject.Find("FoodRoot").transform;
        UnityEngine.Object.Destroy(foods.GetChild(0).gameObject);
        GameObject food = UnityEngine.Object.Instantiate(FoodCreator.Instance.foodPrefabs[type], foods);
        var (x, y) = Ahead();
        food.transform.localPosition = new Vector3(x * 53, y * 53 + 26.5f, 0);
        for (int i = 0; i < 300 && Area("进度") == before && Time.timeScale > 0; i++)
            Host.Frame();
    }

    /// <summary>Plays until the head has moved n cells.</summary>
    public static void Moves(int n)
    {
        for (int i = 0; i < n; i++)
        {
            var at = Cell(Head);
            for (int f = 0; f < 300 && Cell(Head) == at; f++)
                Host.Frame();
        }
    }
}
