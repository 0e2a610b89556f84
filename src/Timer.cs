/*
 * Counts timeLeft down each frame and loads _GameOver at zero unless the referenced ClickDrag has
 * set timepass.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Timer : MonoBehaviour
{
    public float timeLeft = 30f;
    public ClickDrag clickdrag;

    void Update()
    {
        Debug.Log(timeLeft);
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0 && clickdrag.timepass == false)
        {
            SceneManager.LoadScene("_GameOver");
        }
    }
}
