using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

/// <summary>
/// Chases the object tagged "Player" each frame, ends the run on contact, and removes itself once
/// the run has ended.
/// </summary>
public class Enemy : MonoBehaviour
{
    public GameObject player;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // Contact means centres closer than 0.5 units; no physics collision is used.
        if (Vector3.Distance(player.transform.position, transform.position) < 0.5)
        {
            player.GetComponent<PlayerController>().notDead = false;
        }
        // Runs even on the contact frame, so the enemy that kills the player vanishes at once, as
        // do all others on their next Update.
        if (!(player.GetComponent<PlayerController>().notDead)) { Destroy(gameObject); }

        bool canMove = true;

        // Matches by name, so only objects named exactly "Enemy" or "Enemy(Clone)" block
        // movement; this includes this enemy itself.
        IEnumerable<GameObject> objs = Resources.FindObjectsOfTypeAll<GameObject>().Where(obj => obj.name == "Enemy" || obj.name == "Enemy(Clone)");

        foreach (GameObject obj in objs)
        {
            // Exact vector equality, so a step is blocked only when it would land precisely on
            // another enemy's position.
            if (Vector3.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime) == obj.transform.position) { canMove = false; }
        }

        if (canMove)
        {
            // get player position, determine direction, and move towards it (accounting for speed and time)
            Vector3 newPosition = Vector3.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);

            if (newPosition.x > transform.position.x)
            {
                GetComponent<SpriteRenderer>().flipX = false; // changes the image to face right
            }
            else if (newPosition.x < transform.position.x)
            {
                GetComponent<SpriteRenderer>().flipX = true; // changes the image to face left
            }

            transform.position = newPosition;
        }
    }
}
