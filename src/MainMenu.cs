/*
 * Menu buttons: one loads the scene named MazeScene, the other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void StartGame()
    {
        SceneManager.LoadScene("MazeScene");
    }

    public void Exit()
    {
        Application.Quit();
    }
}
