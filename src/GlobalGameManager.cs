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

    void start()
    {
        
        lossThruTime = false;
    }

    void update()
    {
        RanOutOfTime(); 
    }

    /// <summary>
    /// Currently does nothing when called.
    /// </summary>
    public void RanOutOfTime()
    {
    }
    
}
