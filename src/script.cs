using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Start menu: wires the two buttons to loading the "Game" scene or quitting.
/// </summary>
public class script : MonoBehaviour
{
    public Button StartButton;
    public Button QuitButton;
    public Text Text;

    // Start is called before the first frame update
    void Start()
    {
        StartButton.onClick.AddListener(onClick);
        QuitButton.onClick.AddListener(Quit);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void onClick()
    {

        SceneManager.LoadScene("Game"); // switch scene
    }

    void Quit()
    {
        // Has no effect in the editor; only a built player exits.
        Application.Quit(); // stop the application
    }

}
