using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts the game's first object, runs frames at 30 a second and hands on typed
/// input until it ends or the game quits.
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 30;

    public static bool HasQuit;

    static Program()
    {
        Application.quitting += () => HasQuit = true;
    }

    public static void Main()
    {
        Start();
        string line;
        while (!HasQuit && (line = Console.ReadLine()) != null)
            Command(line);
    }

    /// <summary>
    /// Clears the scene and starts the game again, as a new launch would; PlayerPrefs stay.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        HasQuit = false;
        new GameObject("sdGameLevel").AddComponent<sdGameLevel>();
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// click, press, release and leave NAME act on the shown object NAME (the frontmost); back, wait
    /// SECONDS and show.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        GameObject target = Target(arg);
        switch (words[0])
        {
            case "click":
                Send<Button>(target, button => button.onClick.Invoke());
                break;
            case "press":
                Send<IPointerDownHandler>(target, handler => handler.OnPointerDown(new PointerEventData()));
                break;
            case "release":
                Send<IPointerUpHandler>(target, handler => handler.OnPointerUp(new PointerEventData()));
                break;
            case "leave":
                Send<IPointerExitHandler>(target, handler => handler.OnPointerExit(new PointerEventData()));
                break;
            case "back":
                Engine.Frame(FrameTime, KeyCode.Escape);
                return;
            case "wait":
                float seconds;
                float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
                for (int i = 0; i < (int)Math.Round(seconds / FrameTime); i++)
                    Engine.Frame(FrameTime);
                return;
            case "show":
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                    Print(root.transform, string.Empty);
                return;
            default:
                Console.WriteLine("commands: click NAME, press NAME, release NAME, leave NAME, back, wait SECONDS, show");
                return;
        }
        if (!target)
            Console.WriteLine("nothing shown is called " + arg);
        Engine.Frame(FrameTime);
    }

    static void Send<T>(GameObject target, Action<T> action)
    {
        T handler = target ? target.GetComponent<T>() : default(T);
        if (handler != null)
            action(handler);
    }

    /// <summary>
    /// The object NAME in the frontmost panel with a shown button: panels in front take the pointer.
    /// </summary>
    static GameObject Target(string name)
    {
        Transform canvas = UIManagerExten.UiCanvas.transform;
        for (int i = canvas.childCount - 1; i >= 0; i--)
        {
            if (canvas.GetChild(i).GetComponentsInChildren<Button>().Length > 0)
                return Find(canvas.GetChild(i), name);
        }
        return null;
    }

    /// <summary>
    /// The last shown object of that name in drawing order, so the frontmost one.
    /// </summary>
    public static GameObject Find(string name)
    {
        GameObject found = null;
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            found = Find(root.transform, name) ?? found;
        return found;
    }

    static GameObject Find(Transform t, string name)
    {
        if (!t.gameObject.activeSelf)
            return null;
        GameObject found = t.name == name ? t.gameObject : null;
        for (int i = 0; i < t.childCount; i++)
            found = Find(t.GetChild(i), name) ?? found;
        return found;
    }

    static void Print(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf)
            return;
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        Console.WriteLine(indent + t.name + (text != null ? " \"" + text.text + "\"" : string.Empty)
            + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : string.Empty));
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), indent + "  ");
    }
}
