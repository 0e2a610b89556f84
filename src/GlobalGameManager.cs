using UnityEngine;
using UnityEngine.SceneManagement;


//Simple script that maintain record of time left and other aspects.
public class GlobalGameManager : MonoBehaviour
{

    /// <summary>
    /// Seconds; read by other components.
    /// </summary>
    public float timeLeft = 60f;
    public bool lossThruTime;

    void Start()
    {
        
        lossThruTime = false;
    }

    void Update()
    {
        RanOutOfTime(); 
    }

    /// <summary>
    /// Counts timeLeft down and sets lossThruTime once it has run out.
    /// </summary>
    public void RanOutOfTime()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            lossThruTime = true;
        }
    }
    
}
