/*
 * Button handlers for the main menu: one loads the scene at build index 1 and another quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public void LoadGameScene()
    {
        SceneManager.LoadScene(1);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void Story()
    {
        
    }
}
