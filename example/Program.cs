// The host's part: starts the player with the two scenes, runs the frame loop and takes typed commands,
// printing what the screen shows after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    const float Step = 1 / 60f;
    static readonly string[] states = { "isGo", "isShoot", "isDie", "isDel" };

    public static void Main()
    {
        Start();
        Show();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Do(line);
            Show();
        }
    }

    // Starts the player, and runs its first frame.
    public static void Start()
    {
        Scenes.Start();
        Engine.Frame(Step);
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        GameObject music = GameObject.Find("Music");
        if (words.Length == 0)
            return;
        if (words[0] == "click")
        {
            var target = Object.FindObjectsOfType<MonoBehaviour>()
                .Select(b => (b, m: b.GetType().GetMethod(arg, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
                .FirstOrDefault(t => t.m != null);
            if (target.m == null)
                Console.WriteLine("no live behaviour has " + arg);
            else
                Engine.Frame(Step, () => target.m.Invoke(target.b, null));
        }
        else if (words[0] == "tap")
        {
            GameObject go = GameObject.Find(arg);
            if (go == null)
                Console.WriteLine("no live object " + arg);
            else
                Engine.Tap(go, Step);
        }
        else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
                Engine.Frame(Step);
        }
        else
            Console.WriteLine("commands: click METHOD, tap NAME, wait SECONDS");
        // A scene that has just loaded shows once its first frame has run.
        if (music == null)
            Engine.Frame(Step);
    }

    public static void Show()
    {
        Console.WriteLine($"== {SceneManager.GetActiveScene().name}   speed x{Time.timeScale}   music {(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying ? "on" : "off")}");
        foreach (TextMeshProUGUI text in Object.FindObjectsOfType<TextMeshProUGUI>())
            Console.WriteLine($"  {text.name}: {text.text}");
        Console.WriteLine("  open: " + string.Join(", ", Scenes.panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        Console.WriteLine("  animations: " + string.Join(", ", Object.FindObjectsOfType<Animator>().SelectMany(a => states.Where(a.GetBool).Select(s => a.name + " " + s))));
        if (SceneManager.GetActiveScene().name != "Game")
            return;
        gameUIControl ui = gameUIControl.Instance;
        GameObject[] players = (GameObject[])typeof(gameUIControl).GetField("Players", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
        Console.WriteLine("  hearts: " + ui.PlayerHeart.Count(h => h.activeSelf));
        Console.WriteLine("  towers: " + string.Join(", ", Enumerable.Range(0, 44).Where(i => players[i] != null).Select(i => $"slot {i + 1} {players[i].name}")));
        Console.WriteLine("  enemies: " + string.Join(", ", Object.FindObjectsOfType<enemy_run>().Select(e => $"{e.name} hp {e.hp} at ({e.transform.position.x:0.0}, {e.transform.position.y:0.0})")));
    }
}
