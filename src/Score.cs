/*
 * Keeps a score count and writes it as "Score: N" to a label whenever ChangeScore is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public Text Text;
    public int score;
    public void ChangeScore()
    {
        Text.text = "Score: " + score.ToString();
    }
}
