using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the second bag scene once four drags have been counted.
/// </summary>
public class BagComplete : MonoBehaviour
{

    public int BagCount;

    // Start is called before the first frame update
    void Start()
    {
        BagCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(BagCount);
        // Exact equality, so the load happens on the frame the count becomes 4.
        if (BagCount == 4)
        {
            SceneManager.LoadScene("Bag_2");
        }
    }
}
