// The start: plays the game from typed commands, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Makes float.Parse and the printed numbers use a dot on any machine, so "wait 0.5" reads
        // as half a second.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // An optional seed, so that a run can be repeated.
        if (args.Length > 0)
        {
            // The seed must be an integer; it replaces the generator, so the same seed replays the
            // same Random.Range results.
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Scenes.Register();
        SceneManager.LoadScene("MenuScene");
        // LoadScene only marks the menu as pending; Play runs frames past its count while a load
        // waits, so the menu is built before the first prompt.
        Host.Play(1);
        Console.WriteLine(">");
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces are ignored and a blank line gives no
            // words, which reaches the null case.
            Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Console.WriteLine(">");
        }
    }

    static void Command(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length == 3:
                // Click only queues the point and the click flag; the one frame played here sees
                // them, and the flag is cleared at that frame's end.
                Host.Click(float.Parse(words[1]), float.Parse(words[2]));
                Host.Play(1);
                break;
            case "press" when words.Length == 2:
                // Only active, enabled buttons are searched, by object name; if two share a name,
                // the first one made wins.
                Button button = Host.Live<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
                if (button == null)
                {
                    Console.WriteLine(words[1] + " is not there");
                    return;
                }
                // The button's own Update runs onClick in the frame played next.
                button.pressed = true;
                Host.Play(1);
                break;
            case "wait" when words.Length == 2:
                // Seconds become frames at 50 a second: "wait 2" gives 2 / 0.02 = 100 frames; zero
                // or a negative time plays no frame unless a scene load is waiting.
                Host.Play((int)Math.Round(float.Parse(words[1]) / Host.FrameTime));
                break;
            case "show":
                Show();
                break;
            case null:
                break;
            default:
                Console.WriteLine("Unknown command: " + string.Join(" ", words) + " (click X Y, press NAME, wait SECONDS, show)");
                break;
        }
    }

    // The screen: texts, fills, pictures, the points to click and the buttons to press.
    static void Show()
    {
        Console.WriteLine("scene " + Host.scene);
        foreach (TMP_Text text in Host.Live<TMP_Text>())
        {
            // Line breaks become " | " before every other tag is stripped, so "<b>Rex</b><br>Pug"
            // prints as "Rex | Pug"; a null text prints empty.
            Console.WriteLine("text " + Path(text.transform) + ": " + Regex.Replace((text.text ?? "").Replace("<br>", " | "), "<.*?>", ""));
        }
        foreach (Image image in Host.Live<Image>())
        {
            Console.WriteLine("fill " + Path(image.transform) + ": " + image.fillAmount.ToString("0.###"));
        }
        foreach (SpriteRenderer renderer in Host.Live<SpriteRenderer>().Where(r => r.sprite))
        {
            Console.WriteLine("picture " + Path(renderer.transform) + ": " + renderer.sprite.name);
        }
        foreach (BoxCollider2D box in Host.Live<BoxCollider2D>())
        {
            Console.WriteLine("collider " + box.tag + " at " + box.transform.position.x + " " + box.transform.position.y + ": " + Path(box.transform));
        }
        Console.WriteLine("buttons: " + string.Join(" ", Host.Live<Button>().Select(b => b.gameObject.name)));
    }

    static string Path(Transform transform)
    {
        // Joins the names from the root down, giving for example "MenuManager/Play".
        return (transform.parent is null ? "" : Path(transform.parent) + "/") + transform.gameObject.name;
    }
}
