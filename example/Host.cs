// Host program in Unity's place: builds the scenes, runs a frame per input line, prints the view.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Load();
        string line;
        // The loop stops when a script calls Application.Quit or the input runs out; each line
        // read gives exactly one frame and one printed view.
        while (!Application.quitting && (line = Console.ReadLine()) != null)
            Console.WriteLine(Step(line));
    }

    public static void Load()
    {
        // Each frame is 0.1 s, so anything moving at speed s moves s × 0.1 per Step.
        Time.deltaTime = 0.1f;
        Application.quitting = false;
        // Scenes are builders: SceneManager clears every object and then calls the builder for the
        // scene that was asked for.
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Game"] = Game;
        // Load can run again after a game, as the tests do, so objects left from before are
        // removed.
        SceneManager.objects.Clear();
        Menu();
        SceneManager.RunFrame(); // the menu's first frame, before any input
    }

    public static string Step(string line)
    {
        // Words can be button names or KeyCode names; "A W" holds two keys at once.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Clicks act in the frame that follows, as with Unity's event system.
        foreach (GameObject obj in Resources.FindObjectsOfTypeAll<GameObject>().Where(obj => words.Contains(obj.name)))
            obj.GetComponent<Button>()?.onClick.Invoke();
        // Words that are not KeyCode names are dropped. The held keys are replaced on every Step,
        // so a key is held for one frame only.
        Input.held = words.Where(Enum.GetNames<KeyCode>().Contains).Select(Enum.Parse<KeyCode>).ToArray();
        SceneManager.RunFrame();
        return Show();
    }

    static void Menu()
    {
        // Step clicks these buttons by the object names "Start" and "Quit".
        script menu = new GameObject("Menu").AddComponent<script>();
        menu.StartButton = new GameObject("Start").AddComponent<Button>();
        menu.QuitButton = new GameObject("Quit").AddComponent<Button>();
    }

    static void Game()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<PlayerController>();
        // The enemy is inactive, so its behaviour never runs and FindWithTag skips it; it serves
        // as the template for the spawned "Enemy(Clone)" objects that Show lists.
        GameObject enemy = new GameObject("Enemy") { activeSelf = false };
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<Enemy>().speed = 1.5f;
        GameObject goal = new GameObject("Goal") { tag = "Finish" };
        goal.transform.position = new Vector3(3, 0, 0);
        goal.AddComponent<Goal>().Enemy = enemy;
        GameObject score = new GameObject("Score") { tag = "Score" };
        // Score and Text sit on one object, and Shown("Score") reads this Text.
        score.AddComponent<Score>().Text = score.AddComponent<Text>();
        score.GetComponent<Text>().text = "Score: 0";
        // Its text starts null, which turns into an empty string in the view.
        new GameObject("Message") { tag = "Text" }.AddComponent<Text>();
    }

    static string Show()
    {
        GameObject player = GameObject.FindWithTag("Player"), goal = GameObject.FindWithTag("Finish");
        // A missing Player means the menu scene is loaded.
        if (player == null) return "Menu: Start or Quit";
        return string.Join(" | ", new[] { "player " + Sprite(player) + (player.GetComponent<SpriteRenderer>().enabled ? "" : " hidden"),
            goal == null ? "no goal" : "goal " + At(goal) }
            .Concat(Resources.FindObjectsOfTypeAll<GameObject>().Where(obj => obj.name == "Enemy(Clone)").Select(enemy => "enemy " + Sprite(enemy)))
            .Append(Shown("Score")).Append("message: " + Shown("Text")));
    }

    static string At(GameObject obj) => $"({obj.transform.position.x:F2}, {obj.transform.position.y:F2})";

    static string Sprite(GameObject obj) => At(obj) + (obj.GetComponent<SpriteRenderer>().flipX ? " facing left" : " facing right");

    /// <summary>
    /// Throws if no active object has this tag, because FindWithTag then gives null.
    /// </summary>
    static string Shown(string tag) => GameObject.FindWithTag(tag).GetComponent<Text>().text;
}
