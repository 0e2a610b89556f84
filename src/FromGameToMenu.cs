using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the time score on the same object's Text and returns to the main menu.
/// </summary>
public class FromGameToMenu : MonoBehaviour
{
    public float timeScore;
    private Text ScoreTitle;

    public void BackToMainMenu()
    {
        SceneManager.LoadScene("_MainMenu");
    }

    

    // Start is called before the first frame update
    void Start()
    {
        ScoreTitle = GetComponent<Text>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so changes to timeScore show at once.
        ScoreTitle.text = "Time: " + timeScore;
    }
}
