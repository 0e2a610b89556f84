/*
 * Workshop button handlers: each Start method logs a line and loads the first scene of one
 * minigame, and BackToMainMenu returns to _MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class WorkshopScript : MonoBehaviour
{
    public void BagStart()
    {
        Debug.Log("Starting MiniGame!");
        // LoadScene by name needs the scene to be included in the build settings.
        SceneManager.LoadScene("Bag_1");
    }

    public void CouchStart()
    {
        Debug.Log("Starting MiniGame!");
        SceneManager.LoadScene("Couch_1");
    }

    public void ShoesStart()
    {
        Debug.Log("Starting MiniGame!");
        SceneManager.LoadScene("Shoes_1");
    }

    public void VaseStart()
    {
        Debug.Log("Starting MiniGame!");
        SceneManager.LoadScene("Vase_1");
    }

    public void BackToMainMenu()
    {
        SceneManager.LoadScene("_MainMenu");
    }
}
