using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static and shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, each through the host's scenes, frame loop and typed input.
public class GameTests
{
    static GameObject Tagged(string tag) => GameObject.FindWithTag(tag);

    static GameObject[] Enemies() => Resources.FindObjectsOfTypeAll<GameObject>().Where(obj => obj.name == "Enemy (Clone)").ToArray();

    static GameObject StartGame()
    {
        Host.Load();
        Host.Step("Start");
        return Tagged("Player");
    }

    // Puts the goal on the player for one frame; returns the enemy that spawns.
    static GameObject Spawn()
    {
        Tagged("Finish").transform.position = Tagged("Player").transform.position;
        Host.Step("");
        return Enemies().Last();
    }

    [Fact]
    public void MenuStartOpensTheGameAndQuitEndsTheProgram()
    {
        Host.Load();
        Assert.Equal("player (0.00, 0.00) facing right | goal (3.00, 0.00) | Score: 0 | message: ", Host.Step("Start"));
        Console.SetIn(new StringReader("Quit\nStart\n"));
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Host.Main();
        Assert.Equal("Menu: Start or Quit" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void ArrowsAndWasdMoveAtTheirSpeedNoFasterDiagonallyAndTurnTheSprite()
    {
        GameObject player = StartGame();
        foreach ((string keys, float x, float y, bool left) in new[] {
            ("UpArrow", 0, 1, false), ("W", 0, 1, false), ("DownArrow", 0, -1, false), ("S", 0, -1, false),
            ("LeftArrow", -1, 0, true), ("A", -1, 0, true), ("RightArrow", 1, 0, false), ("D", 1, 0, false),
            ("A W", -0.7071f, 0.7071f, true) })
        {
            Vector3 expected = player.transform.position + new Vector3(x, y, 0) * 0.25f;
            Host.Step(keys);
            Assert.Equal(0, Vector3.Distance(expected, player.transform.position), 4);
            Assert.Equal(left, player.GetComponent<SpriteRenderer>().flipX);
        }
    }

    [Fact]
    public void TouchingTheGoalScoresMovesItAndSpawnsAnEnemyAtLeastOneUnitAway()
    {
        GameObject player = StartGame();
        // Enough touches that a spawn inside the 1-unit circle (about 2% of the area) would show.
        for (int score = 1; score <= 300; score++)
        {
            Vector3 touched = player.transform.position + new Vector3(0.45f, 0, 0);
            Tagged("Finish").transform.position = touched;
            Host.Step("");
            Vector3 goal = Tagged("Finish").transform.position;
            GameObject enemy = Assert.Single(Enemies());
            Assert.Equal("Score: " + score, Tagged("Score").GetComponent<Text>().text);
            Assert.NotEqual(touched, goal);
            Assert.InRange(goal.x, -8.7f, 8.7f);
            Assert.InRange(goal.y, -4.4f, 4.4f);
            Assert.True(Vector3.Distance(player.transform.position, enemy.transform.position) >= 1);
            MonoBehaviour.Destroy(enemy);
        }
    }

    [Fact]
    public void EnemiesChaseAtTheirSpeedFacingTheirWayButNeverStepExactlyOntoAnother()
    {
        StartGame();
        GameObject first = Spawn(), second = Spawn();
        first.transform.position = new Vector3(2, 0, 0);
        second.transform.position = Vector3.MoveTowards(first.transform.position, new Vector3(0, 0, 0), first.GetComponent<Enemy>().speed * Time.deltaTime);
        Host.Step("");
        Assert.Equal(new Vector3(2, 0, 0), first.transform.position);
        Assert.Equal(1.7f, second.transform.position.x, 4);
        Assert.True(second.GetComponent<SpriteRenderer>().flipX);
        second.transform.position = new Vector3(-2, 0, 0);
        Host.Step("");
        Assert.Equal(1.85f, first.transform.position.x, 4);
        Assert.False(second.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void AnEnemyNearerThanHalfAUnitEndsTheRun()
    {
        GameObject player = StartGame();
        Spawn();
        Spawn().transform.position = new Vector3(0.45f, 0, 0);
        Host.Step("");
        Host.Step("D");
        Assert.Empty(Enemies());
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(new Vector3(0, 0, 0), player.transform.position);
        Assert.Null(Tagged("Finish"));
        Assert.Equal("You Have Died. Press R to restart. Press Q to quit.", Tagged("Text").GetComponent<Text>().text);
    }

    [Fact]
    public void AfterDeathRStartsAFreshGameAndQQuits()
    {
        StartGame();
        Spawn();
        Tagged("Player").GetComponent<PlayerController>().notDead = false;
        Assert.Equal("player (0.00, 0.00) facing right | goal (3.00, 0.00) | Score: 0 | message: ", Host.Step("R"));
        Tagged("Player").GetComponent<PlayerController>().notDead = false;
        Host.Step("Q");
        Assert.True(Application.quitting);
    }
}
