using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Spawns one enemy at least 1 unit from the player, relocates itself and adds a point each time
/// the player touches it.
/// </summary>
public class Goal : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject Enemy;
    public GameObject Player;
    public GameObject Score;
    void Start()
    {
        Player = GameObject.FindWithTag("Player");
        Score = GameObject.FindWithTag("Score");
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(Player.transform.position, transform.position) < 0.5) // player and goal collides
        {
            Vector3 tmpposition = new Vector3(0, 0, 0);

            // Retries until the spawn point is at least 1 unit from the player, so a new enemy
            // cannot kill on its first frame.
            do // generate new position for goal and initial position for enemy
            {
                tmpposition.x = Random.Range(-8.7f, 8.7f);
                tmpposition.y = Random.Range(-4.4f, 4.4f);
            } while (Vector3.Distance(Player.transform.position, tmpposition) < 1f);

            Instantiate(Enemy, tmpposition, Quaternion.identity); // create the enemy

            Vector3 goalposition = new Vector3(0, 0, 0);
            goalposition.x = Random.Range(-8.7f, 8.7f);
            goalposition.y = Random.Range(-4.4f, 4.4f);

            // A max step of 100 exceeds any distance within the ±8.7 by ±4.4 area, so this always
            // lands exactly on goalposition.
            transform.position = Vector3.MoveTowards(transform.position, goalposition, 100); // change the position of the goal

            Score.GetComponent<Score>().score++;
            Score.GetComponent<Score>().ChangeScore();
        }
    }
}
