/*
 * Checks the game by driving it only through Host.Load, Host.Step and the strings Host returns, as
 * a player at the console would. The engine's objects, input and quit flag are static, so each
 * test calls Host.Load first and tests run one at a time. StartGame clicks Start and returns the
 * player at the origin. Spawn moves the goal onto the player and returns the enemy clone that the
 * touch creates.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the engine's state is shared

// One test a job, through the host's scenes, frames and input.
public class GameTests
{
    /// <summary>
    /// The view of a new game; the message text starts null, so "message: " ends with nothing.
    /// </summary>
    const string FreshGame = "player (0.00, 0.00) facing right | goal (3.00, 0.00) | Score: 0 | message: ";

    static GameObject Tagged(string tag) => GameObject.FindWithTag(tag);

    static GameObject StartGame()
    {
        Host.Load();
        // The click loads the Game scene at the end of this frame, so the game's scripts start on
        // the next Step.
        Host.Step("Start");
        return Tagged("Player");
    }

    // Touches the goal, 0.45 away; returns the enemy that spawns.
    static GameObject Spawn()
    {
        // The goal is 0.45 from the player, so the player touches it in the next frame.
        Tagged("Finish").transform.position = Tagged("Player").transform.position + new Vector3(0.45f, 0, 0);
        Host.Step("");
        // Earlier clones stay in the list, which keeps the order objects were made in, so Last
        // gives the newest clone.
        return Resources.FindObjectsOfTypeAll<GameObject>().Last(obj => obj.name == "Enemy(Clone)");
    }

    [Fact]
    public void MenuStartOpensTheGameAndQuitEndsIt()
    {
        Host.Load();
        // Load sets quitting back to false before the Quit click is checked.
        Assert.Equal(FreshGame, Host.Step("Start"));
        Host.Load();
        Host.Step("Quit");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void ArrowsAndWasdMoveAtTheirSpeedNoFasterDiagonallyAndTurnTheSprite()
    {
        GameObject player = StartGame();
        // Facing starts right and turns only with x.
        foreach ((string keys, float x, float y) in new[] { ("UpArrow", 0, 1), ("W", 0, 1), ("DownArrow", 0, -1), ("S", 0, -1),
            ("LeftArrow", -1, 0), ("A", -1, 0), ("RightArrow", 1, 0), ("D", 1, 0), ("A W", -0.7071f, 0.7071f) })
        {
            // Each frame moves the player 0.25, the player's speed times the 0.1 s frame time; for
            // "A W", (-0.7071, 0.7071) × 0.25 is about 0.177 on each axis, a length of 0.25.
            Vector3 expected = player.transform.position + new Vector3(x, y, 0) * 0.25f;
            Host.Step(keys);
            Assert.Equal(0, Vector3.Distance(expected, player.transform.position), 4);
            Assert.Equal(x < 0, player.GetComponent<SpriteRenderer>().flipX);
        }
    }

    [Fact]
    public void TouchingTheGoalScoresMovesItAndSpawnsAnEnemyAtLeastOneUnitAway()
    {
        StartGame();
        // Enough touches to show spawns inside the 1-unit circle, 2% of the area.
        for (int score = 1; score <= 300; score++)
        {
            GameObject enemy = Spawn();
            Vector3 goal = Tagged("Finish").transform.position;
            Assert.Equal("Score: " + score, Tagged("Score").GetComponent<Text>().text);
            Assert.InRange(goal.x, -8.7f, 8.7f);
            Assert.InRange(goal.y, -4.4f, 4.4f);
            Assert.NotEqual(0, goal.y); // it was touched at y = 0
            // The player stays at the origin, so this distance is measured from the player.
            Assert.True(Vector3.Distance(new Vector3(0, 0, 0), enemy.transform.position) >= 1);
            // The enemy is removed at once so it cannot reach the player during later touches.
            MonoBehaviour.Destroy(enemy);
        }
    }

    [Fact]
    public void EnemiesChaseAtTheirSpeedFacingTheirWayButNeverStepExactlyOntoAnother()
    {
        StartGame();
        GameObject first = Spawn(), second = Spawn();
        first.transform.position = new Vector3(2, 0, 0);
        // The second enemy starts at (1.85, 0, 0), exactly where the first enemy's 0.15 step (1.5
        // × 0.1) toward the player would land, so the first enemy stays at 2; the second then
        // steps to 1.7.
        second.transform.position = Vector3.MoveTowards(first.transform.position, new Vector3(0, 0, 0), 0.15f);
        Host.Step("");
        Assert.Equal(2, first.transform.position.x);
        Assert.Equal(1.7f, second.transform.position.x, 4);
        // The enemy moves toward negative x, so its sprite is flipped.
        Assert.True(second.GetComponent<SpriteRenderer>().flipX);
        second.transform.position = new Vector3(-2, 0, 0);
        Host.Step("");
        Assert.False(second.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void AnEnemyNearerThanHalfAUnitEndsTheRun()
    {
        StartGame();
        Spawn();
        // 0.45 is under half a unit from the player at the origin.
        Spawn().transform.position = new Vector3(0.45f, 0, 0);
        Host.Step("");
        // After the death, the held D key does not move the player, the goal is gone and the score
        // stays at 2.
        Assert.Equal("player (0.00, 0.00) facing right hidden | no goal | Score: 2 | message: You Have Died. Press R to restart. Press Q to quit.", Host.Step("D"));
    }

    [Fact]
    public void AfterDeathRStartsAFreshGameAndQQuits()
    {
        StartGame();
        Spawn();
        // Marks the player dead directly instead of needing an enemy to touch it.
        Tagged("Player").GetComponent<PlayerController>().notDead = false;
        Host.Step("Q");
        Assert.True(Application.quitting);
        // Quit only sets a flag, so this Step still runs and R restarts the game.
        Assert.Equal(FreshGame, Host.Step("R"));
    }
}
