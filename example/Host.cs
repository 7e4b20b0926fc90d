// Host program: plays the Unity engine's part for the stand-in in stubs/. It builds the Menu and
// Game scenes (engine scenes are not written), runs one 0.1 s frame per line of standard input and
// prints what the player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    // The words of the current line: held keys by KeyCode name, or menu buttons to click.
    static string[] words = new string[0];

    public static void Main()
    {
        Load();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
            Console.WriteLine(Step(line));
    }

    public static void Load()
    {
        Time.deltaTime = 0.1f;
        Application.quitting = false;
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Game"] = Game;
        SceneManager.objects.Clear();
        Menu();
    }

    public static string Step(string line)
    {
        words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.held = new HashSet<KeyCode>(words.Where(Enum.GetNames<KeyCode>().Contains).Select(Enum.Parse<KeyCode>));
        SceneManager.RunFrame();
        return Show();
    }

    static void Menu()
    {
        script menu = new GameObject("Menu").AddComponent<script>();
        menu.StartButton = new GameObject("Start").AddComponent<Button>();
        menu.QuitButton = new GameObject("Quit").AddComponent<Button>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    static void Game()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<PlayerController>();
        GameObject enemy = new GameObject("Enemy");
        enemy.SetActive(false);
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<Enemy>().speed = 1.5f;
        GameObject goal = new GameObject("Goal") { tag = "Finish" };
        goal.transform.position = new Vector3(3, 0, 0);
        goal.AddComponent<Goal>().Enemy = enemy;
        GameObject score = new GameObject("Score") { tag = "Score" };
        score.AddComponent<Score>().Text = score.AddComponent<Text>();
        score.GetComponent<Text>().text = "Score: 0";
        new GameObject("Message") { tag = "Text" }.AddComponent<Text>().text = "";
    }

    static string Show()
    {
        GameObject player = GameObject.FindWithTag("Player");
        if (player == null) return "Menu: Start or Quit";
        GameObject goal = GameObject.FindWithTag("Finish");
        IEnumerable<string> enemies = Resources.FindObjectsOfTypeAll<GameObject>()
            .Where(obj => obj.name == "Enemy (Clone)").Select(enemy => "enemy " + Place(enemy) + Facing(enemy));
        return string.Join(" | ", new[] { "player " + Place(player) + Facing(player) + (player.GetComponent<SpriteRenderer>().enabled ? "" : " hidden"),
            goal == null ? "no goal" : "goal " + Place(goal) }.Concat(enemies)
            .Concat(new[] { Shown("Score"), "message: " + Shown("Text") }));
    }

    static string Place(GameObject obj) => $"({obj.transform.position.x:F2}, {obj.transform.position.y:F2})";

    static string Facing(GameObject obj) => obj.GetComponent<SpriteRenderer>().flipX ? " facing left" : " facing right";

    static string Shown(string tag) => GameObject.FindWithTag(tag).GetComponent<Text>().text;

    // Unity's event system: clicks each menu button named on the line, after the buttons' Start.
    class EventSystem : MonoBehaviour
    {
        void Update()
        {
            foreach (GameObject obj in Resources.FindObjectsOfTypeAll<GameObject>().Where(obj => words.Contains(obj.name)))
                obj.GetComponent<Button>()?.onClick.Invoke();
        }
    }
}
