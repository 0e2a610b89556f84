/*
 * Button handlers that move by build index: restart loads the scene two indices back and menu
 * loads three back, so from index 5 these give 3 and 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//Simple main menu function for game restart
public class GameMenuWinScripts : MonoBehaviour
{
    public void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 2);
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 3);
    }
}
