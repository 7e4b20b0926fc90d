using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public bool notDead = true;
    public float movement = 2.5f;
    private CharacterController controller;

    // Start is called before the first frame update
    void Start()
    {
        // Added at runtime, so the prefab needs no CharacterController of its own.
        controller = gameObject.AddComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (notDead)
        {
            Vector2 displacement = new Vector2(0f, 0f);

            if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
            {
                displacement.y += movement;
            }
            if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
            {
                displacement.y -= movement;
            }
            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {
                displacement.x += movement;
                GetComponent<SpriteRenderer>().flipX = false; // changes the image to face right
            }
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            {
                displacement.x -= movement;
                GetComponent<SpriteRenderer>().flipX = true; // changes the image to face left
            }
 
            // Diagonal input gives length movement·√2 (about 3.54 for 2.5); clamping keeps it at
            // 2.5 so diagonals are no faster.
            displacement = Vector2.ClampMagnitude(displacement, movement);
            // Scaled by deltaTime so speed is in units per second regardless of frame rate.
            controller.Move(displacement * Time.deltaTime);
        }
        else // when player is dead
        {
            GetComponent<SpriteRenderer>().enabled = false; // sprite should disappear
            // Runs every frame while dead; after the first frame the lookup finds nothing.
            Destroy(GameObject.FindWithTag("Finish")); // destroys goal so won't increase score
            GameObject.FindWithTag("Text").GetComponent<Text>().text = "You Have Died. Press R to restart. Press Q to quit.";
            // GetKey polls a held key, so holding R reloads on the first frame it is seen.
            if (Input.GetKey(KeyCode.R)) // reload the scene for Game to run fresh
            {
                SceneManager.LoadScene("Game");
            }
            if (Input.GetKey(KeyCode.Q)) // quit the application
            {
                Application.Quit();
            }
        }
    }
}
