/*
 * Gives other scripts static access to the game-over screen. UpdateText copies the dead-bug and
 * TotalBits counts from PlayerPrefs into two labels, and the two loaders switch to build-index
 * scene 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverMenuController : MonoBehaviour
{
    public static GameOverMenuController instance = null;
    public Text dataCollected;
    public Text bugsSquashed;
    private void Awake()
    {
        instance = this;
    }

    public void UpdateText()
    {
        bugsSquashed.text = PlayerPrefs.GetInt("DeadBugs").ToString();
        dataCollected.text = PlayerPrefs.GetInt("TotalBits").ToString() + " Bytes";
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene(0);
    }
    public void Retry()
    {
        SceneManager.LoadScene(1);
    }
}
