using UnityEngine;

/// <summary>
/// Holds no state or behaviour yet.
/// </summary>
public class ScoreTally : MonoBehaviour
{
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
