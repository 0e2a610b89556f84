/*
 * Main menu button handlers that open the workshop scene, open the credits scene, or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadScene("_WorkshopScene");
    }

    public void PlayCredits()
    {
        SceneManager.LoadScene("_Credits");
    }

    public void QuitGame()
    {
        Debug.Log("Quiting Game");
        Application.Quit();
    }
}
