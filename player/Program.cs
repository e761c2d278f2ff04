// The start: plays the Unity player's part. It registers the game's prefabs and each scene's builder, loads the
// launch page and reads typed touch commands, one a line, running frames between them.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Execute(line))
        {
        }
        Host.Quit();
    }

    /// <summary>
    /// What the host does when the app opens: the game's assets and scenes are registered and the first scene loads.
    /// </summary>
    public static void Start()
    {
        Prefabs.Register();
        Scenes.Register();
        SceneManager.LoadScene("BKM1001_LaunchPage");
        Host.Frame();
    }

    /// <summary>
    /// Runs one typed command; false once the player quits. A bad command prints a short error and the game goes on.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        try
        {
            switch (words[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Host.Run(Seconds(words, 1));
                    break;
                case "tap":
                    if (!Host.Tap(Named(words, 1)))
                    {
                        Console.WriteLine("not hit: " + words[1]);
                    }
                    Host.Frame();
                    break;
                case "drag":
                    if (words.Length < 4 || words[2] != "onto")
                    {
                        throw new ArgumentException("drag NAME onto NAME [hold SECONDS]");
                    }
                    GameObject tool = Named(words, 1);
                    GameObject onto = Host.Find<Collider2D>(words[3]) ?? Named(words, 3);
                    float hold = words.Length > 5 && words[4] == "hold" ? Seconds(words, 5) : 0;
                    Collider2D zone = onto.GetComponent<Collider2D>();
                    Host.Drag(tool, zone != null ? zone.bounds.center : onto.transform.position, hold);
                    Host.Frame();
                    break;
                case "show":
                    Console.WriteLine(Describe(Named(words, 1)));
                    break;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
        }
        catch (ArgumentException e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        return true;
    }

    static GameObject Named(string[] words, int i)
    {
        if (words.Length <= i)
        {
            throw new ArgumentException(words[0] + " needs a name");
        }
        GameObject go = Host.Find(words[i]);
        if (go == null)
        {
            throw new ArgumentException("no active object " + words[i]);
        }
        return go;
    }

    static float Seconds(string[] words, int i)
    {
        float seconds;
        if (words.Length <= i || !float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            throw new ArgumentException(words[0] + " needs seconds");
        }
        return seconds;
    }

    /// <summary>
    /// What a player sees of an object: active, position, text, sprite and animation.
    /// </summary>
    public static string Describe(GameObject go)
    {
        Vector3 p = go.transform.position;
        string s = string.Format(CultureInfo.InvariantCulture, "{0}: active={1} position=({2:0.##}, {3:0.##})", go.name, go.activeInHierarchy, p.x, p.y);
        Text text = go.GetComponent<Text>();
        if (text != null)
        {
            s += " text=\"" + text.text + "\"";
        }
        Image image = go.GetComponent<Image>();
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        Sprite sprite = image != null ? image.sprite : sr != null ? sr.sprite : null;
        if (sprite != null)
        {
            s += " sprite=" + sprite.name;
        }
        Animator animator = go.GetComponentInChildren<Animator>();
        if (animator != null && animator.playing != null)
        {
            s += " animation=" + animator.playing;
        }
        return s;
    }
}
