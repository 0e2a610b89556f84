using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PauseMenu : MonoBehaviour
{

    /// <summary>
    /// Static, so the flag is shared by all instances and any script can read it.
    /// </summary>
    public static bool GamePaused= false;
    public GameObject pauseMenu;

    // Update is called once per frame
    void Update()
    {
        //Checks if the game is paused and sets it desirably
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape toggles between the two states.
            if (GamePaused == true)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Resume() //start background time in game and allow restart of game
    {
        pauseMenu.SetActive(false);
        // A time scale of 1 restores normal speed to time-based movement and delays.
        Time.timeScale = 1;
        GamePaused = false;
    }

    void Pause()  //pause game system
    {
        pauseMenu.SetActive(true);
        // A time scale of 0 freezes physics, deltaTime and WaitForSeconds; Update still runs, so
        // Escape still works.
        Time.timeScale = 0;
        // Because the flag is static, every script sees the paused state.
        GamePaused = true;
    }

    public void restartLevel ()
    {
        // GamePaused is static and would stay set in the next scene, so resume first.
        Resume();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void quitMenu()
    {
        Resume();
        SceneManager.LoadScene("_MainMenu");
    }

    /// <summary>
    /// Has no effect in the editor.
    /// </summary>
    public void quitGame()
    {
        Application.Quit();
    }
}
