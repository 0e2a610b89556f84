using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handler on the credits screen.
/// </summary>
public class CreditsScript : MonoBehaviour
{
    //Go back to the main menu from credits
    public void BacktoMain()
    {
        // The name must match a scene in the build settings.
        SceneManager.LoadScene("_MainMenu");
    }
}
