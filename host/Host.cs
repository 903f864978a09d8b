// The console host: does the engine's part. It builds the project's two scenes in code, as their
// scene files would, runs frames and presses buttons, one command a line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Reads one command per line until input ends; Start must run first because it installs the
    /// scene builder and loads the menu that every command acts on.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        // Engine.Load hands each scene name to SceneBuilder, so this has to be set before the
        // first LoadScene call or that call would throw.
        Engine.SceneBuilder = Build;
        SceneManager.LoadScene("MainMenu");
        // A zero-length frame calls OnEnable and Start on the new menu scripts without moving the
        // clock.
        Engine.Frame(0);
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A line with other than two words gets a null argument, so "click" alone or "click A B"
        // falls to the unknown-command case, while "show" takes no argument.
        string argument = words.Length == 2 ? words[1] : null;
        switch (words.FirstOrDefault())
        {
            case "click" when argument != null:
                Click(argument);
                break;
            case "wait" when float.TryParse(argument, out float seconds):
                // Waits in tenth-second frames with the count rounded: "wait 2.5" runs 25 frames,
                // "wait 1.94" runs 19, and anything under 0.05 runs none.
                for (int frame = (int)Math.Round(seconds * 10); frame > 0; frame--)
                {
                    Engine.Frame(0.1f);
                }
                break;
            case "load" when argument != null:
                SceneManager.LoadScene(argument);
                break;
            case "show" when argument == null:
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
        // Every command, even an unknown one, ends with a zero-length frame, which starts scripts
        // that a load has just built and runs one Update with deltaTime 0.
        Engine.Frame(0);
    }

    /// <summary>
    /// Looks through scripts in creation order and calls only the first whose own class declares a
    /// public parameterless method of that name; DeclaredOnly keeps inherited members such as
    /// Invoke from matching.
    /// </summary>
    static void Click(string method)
    {
        foreach (MonoBehaviour script in Engine.Objects.OfType<MonoBehaviour>())
        {
            MethodInfo button = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (button != null)
            {
                button.Invoke(script, null);
                return;
            }
        }
        Console.WriteLine("No script here has " + method);
    }

    static void Show()
    {
        foreach (GameObject shown in Engine.Objects.OfType<GameObject>())
        {
            Text text = shown.GetComponent<Text>();
            Image image = shown.GetComponent<Image>();
            Console.WriteLine(shown.name + (shown.activeSelf ? " shown" : " hidden") + (text ? " \"" + text.text + "\"" : "") + (image ? " " + image.sprite.name : ""));
        }
    }

    static void Build(string scene)
    {
        // Objects are created in this order, and Click, FindObjectOfType and the first frame's
        // Start calls follow that order.
        if (scene == "MainMenu")
        {
            AddAudio();
            MainMenuHandler menu = Add<MainMenuHandler>("MainMenuHandler");
            menu.TotalCoins = Add<Text>("TotalCoins");
            Serialize(menu, "Menu", "Setting");
            menu.Setting.SetActive(false);
            Serialize(menu, "BTN_SOUND", Add<Image>("BTN_SOUND"));
            Serialize(menu, "BTN_SOUND_ON", new Sprite { name = "SoundOn" });
            Serialize(menu, "BTN_SOUND_OFF", new Sprite { name = "SoundOff" });
            RateUsScript rateUs = Add<RateUsScript>("RateUsScript");
            Serialize(rateUs, "RateUsPanel", "Star1", "Star2", "Star3", "Star4", "Star5", "ThanksText");
            rateUs.ThanksText.SetActive(false);
        }
        else if (scene == "Level")
        {
            AddAudio();
            Add<UnityAdsManager>("UnityAdsManager");
            LevelManager level = Add<LevelManager>("LevelManager");
            level.TimerText = Add<Text>("TimerText");
            Serialize(level, "LevelCompletedPanel", "LevelFailPanel", "MissionPanel", "InGameUI", "ControlPanel");
        }
        else
        {
            Console.WriteLine(scene + " is a scene outside this project");
        }
    }

    static void AddAudio()
    {
        string[] names = { "BtnClick", "Menu", "Ingame", "Reverse" };
        // Each source sits on its own object named after the sound, which is the name AudioManager
        // looks it up by.
        Add<AudioManager>("AudioManager").Sources = names.Select(Add<AudioSource>).ToArray();
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    // Sets each named field to a new object of that name, as the engine's serializer does.
    static void Serialize(Component script, params string[] fields)
    {
        foreach (string field in fields)
        {
            Serialize(script, field, new GameObject(field));
        }
    }

    static void Serialize(Component script, string field, object value)
    {
        // A field name that GetField cannot find gives null here, and SetValue then throws.
        script.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
    }
}
