// The start: does the engine's part for the scripts of src/. It builds the two levels the way their
// scenes hold them, runs the frames on the keys typed on standard input and prints the screen.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Console = System.Console;

public static class Program
{
    /// <summary>
    /// Words of a command line taken as keys; any other word must be a frame count. "escape" is the
    /// lowercased KeyCode.Escape that GetKeyDown looks for.
    /// </summary>
    static readonly string[] keyNames = { "left", "right", "up", "down", "a", "d", "w", "s", "r", "e", "q", "escape" };
    /// <summary>
    /// Objects whose x and z Screen prints. Instantiate's copies keep their prefab's name, so
    /// spawned buffs and hit effects are listed too.
    /// </summary>
    static readonly string[] shown = { "Player", "Enemy", "HealBuff", "ShieldBuff", "SpeedBuff", "HitEffect", "Camera" };
    /// <summary>
    /// Replaced by each BuildLevel call, so Screen and the tests count the hearts of the level
    /// built last.
    /// </summary>
    public static Image[] hearts;

    public static void Main()
    {
        Setup();
        Console.Write(Screen());
        // Ends at the end of input, or once Application.Quit has set hasQuit.
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
        {
            Command(line);
            Console.Write(Screen());
        }
    }

    // Registers the levels in build order and loads the first.
    public static void Setup()
    {
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(("Level 1", () => BuildLevel(2)));
        SceneManager.scenes.Add(("Level 2", () => BuildLevel(4)));
        Engine.Load(0);
    }

    static void BuildLevel(int enemies)
    {
        var player = Body("Player", new Vector3(0, 0, -8));
        var figure = player.AddComponent<PlayerFigure>();
        (figure.moveAcceleration, figure.moveSpeedLimit, figure.rotationSpeed) = (0.5f, 10, 5);
        // A prefab, so only its copies ever join the scene's objects.
        figure.effect = new GameObject("HitEffect", prefab: true);
        var ui = new GameObject("UI");
        hearts = Enumerable.Range(0, 6).Select(_ => ui.AddComponent<Image>()).ToArray();
        // The hearts field is not public, so it is set by reflection. If that field were renamed,
        // GetField would return null and SetValue would throw.
        typeof(PlayerFigure).GetField("hearts", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(figure, hearts);
        figure.deathScreen = new GameObject("DeathScreen");
        figure.deathScreen.SetActive(false);
        for (int i = 0; i < enemies; i++)
        {
            // i = 0, 1 give (-6,0,6) and (6,0,6). Level 2's i = 2, 3 add (-6,0,-2) and (6,0,-2).
            var enemy = Body("Enemy", new Vector3(i % 2 == 0 ? -6 : 6, 0, i < 2 ? 6 : -2));
            var enemyFigure = enemy.AddComponent<EnemyFigure>();
            (enemyFigure.moveAcceleration, enemyFigure.moveSpeedLimit, enemyFigure.rotationSpeed) = (0.05f, 6, 3);
            enemy.AddComponent<EnemyAI>().movementFrequency = 1;
        }
        var camera = new GameObject("Camera");
        // This offset is the rest spot that the camera test measures the lag from.
        camera.transform.position = player.transform.position + new Vector3(0, 15, -21);
        camera.AddComponent<CameraController>().player = player;
        // The tests index buffs in this order: heal, shield, speed.
        new GameObject("BuffSpawner").AddComponent<BuffSpawnController>().buffs =
            new[] { Prefab<HealBuff>(), Prefab<ShieldBuff>(), Prefab<SpeedBuff>() };
        var zone = new GameObject("ScoreZone");
        zone.transform.position = new Vector3(10, 0, -8);
        var trigger = zone.AddComponent<Collider>();
        (trigger.isTrigger, trigger.radius) = (true, 2);
        var score = zone.AddComponent<ScoreController>();
        // Several Text components share the UI object, so each one is reached only through its
        // stored reference. GetComponent<Text> would return just the first.
        score.TextScore = ui.AddComponent<Text>();
        score.TextHighscore = ui.AddComponent<Text>();
        score.TextDeathscore = figure.deathScreen.AddComponent<Text>();
        ui.AddComponent<LevelController>().levelName = ui.AddComponent<Text>();
        ui.AddComponent<DeathController>().DeathScreen = figure.deathScreen;
        var exitScreen = new GameObject("ExitScreen");
        exitScreen.SetActive(false);
        ui.AddComponent<ExitController>().exitScreen = exitScreen;
    }

    static GameObject Body(string name, Vector3 position)
    {
        var body = new GameObject(name);
        body.transform.position = position;
        body.AddComponent<Rigidbody>().drag = 1;
        body.AddComponent<Collider>();
        return body;
    }

    static GameObject Prefab<T>() where T : Buff, new()
    {
        var prefab = new GameObject(typeof(T).Name, prefab: true);
        prefab.AddComponent<Collider>();
        prefab.AddComponent<T>();
        return prefab;
    }

    // Runs one line of input: keys held for a number of frames, or a click on a button.
    public static void Command(string line)
    {
        var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            Click(words[1]);
            return;
        }
        int frames = 1;
        // For "right 100", frames becomes 100; if there are several numbers, the last one wins. A
        // word that is neither a key nor a number ends the line before any key is held.
        foreach (var word in words.Where(w => !keyNames.Contains(w)))
        {
            if (!int.TryParse(word, out frames))
            {
                Console.WriteLine($"unknown word: {word}");
                return;
            }
        }
        Input.held.UnionWith(words);
        // pressed is cleared after the first frame, so GetKeyDown sees these keys once. held lasts
        // for every frame and is released after the last.
        Input.pressed.UnionWith(words);
        // A count of 0 or less runs no frame, and a quit skips the frames that remain.
        for (int i = 0; i < frames && !Application.hasQuit; i++)
        {
            Engine.Frame();
            Input.pressed.Clear();
        }
        Input.held.Clear();
    }

    static void Click(string button)
    {
        var death = Object.FindObjectOfType<DeathController>();
        var exit = Object.FindObjectOfType<ExitController>();
        if (button is not ("restart" or "resume" or "quit"))
        {
            Console.WriteLine($"unknown word: {button}");
        }
        else if (!(button == "restart" ? death.DeathScreen : exit.exitScreen).activeSelf)
        {
            Console.WriteLine($"the {button} button is on a hidden screen");
        }
        else
        {
            if (button == "restart") death.RestartGame(); else if (button == "resume") exit.Resume(); else exit.QuitGame();
            Engine.EndFrame();
        }
    }

    public static string Screen()
    {
        var score = Object.FindObjectOfType<ScoreController>();
        var lines = new List<string>
        {
            Object.FindObjectOfType<LevelController>().levelName.text,
            $"hearts {hearts.Count(h => h.color == Color.red)}/6  score {score.TextScore.text}  best {score.TextHighscore.text}",
        };
        lines.AddRange(Engine.objects.Where(o => shown.Contains(o.name))
            .Select(o => $"{o.name} {o.transform.position.x:0.0} {o.transform.position.z:0.0}"));
        if (Object.FindObjectOfType<ExitController>().exitScreen.activeSelf)
        {
            lines.Add("PAUSED");
        }
        if (Object.FindObjectOfType<DeathController>().DeathScreen.activeSelf)
        {
            lines.Add("DEAD  score " + score.TextDeathscore.text);
        }
        return string.Join("\n", lines) + "\n\n";
    }
}
