using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handlers on the game-over screen.
/// </summary>
public class GameOverScript : MonoBehaviour
{

    //quitting and going back to specific scenes via buttons.
    public void GoBackToWorkshop()
    {
        // The scene name must match a scene in the build settings.
        SceneManager.LoadScene("_WorkshopScene");
    }

    public void GoBackToMainMenu()
    {
        SceneManager.LoadScene("_MainMenu");
    }


}
