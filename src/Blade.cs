/*
 * Each frame a left press starts a cut that spawns a bladeTrail copy under this object, and a
 * release ends it. While cutting, updatecut moves the rigidbody to the cursor and switches the
 * collider by speed. Once no active object named SandingArea exists, Bag_4 loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// While the button is held, follows the mouse as a blade; moving fast enough enables its
/// collider, which destroys whatever it touches.
/// </summary>
public class Blade : MonoBehaviour
{
    private bool iscutting = false;
    public float mincuttingvelocity = 0.001f;
    

    private Rigidbody2D rb;
    private Camera cam;
    public GameObject bladeTrail;
    private Vector2 previousPosition;
    private GameObject currentblade;
    private CircleCollider2D circle;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        cam = Camera.main;
        circle = GetComponent<CircleCollider2D>();
        
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            startcut();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            stopcut();
        }
        if (iscutting)
        {
            updatecut();
        }

        if(GameObject.Find("SandingArea") == null)
        {
            SceneManager.LoadScene("Bag_4");
        }
    }
    void updatecut()
    {
        Vector2 newposition = cam.ScreenToWorldPoint(Input.mousePosition);
        rb.position = newposition;

        // Speed is in world units per second: moving 0.05 units in a 0.016 s frame gives about
        // 3.1, well above the default threshold of 0.001.
        float vel = (newposition - previousPosition).magnitude/Time.deltaTime;
        if (vel > mincuttingvelocity){
            circle.enabled = true;
        }
        else{
            circle.enabled = false;
        }
        // previousPosition is only written here, so the first frame of a new cut measures from
        // where the last cut ended, or from the origin.
        previousPosition = newposition;
    }

    void startcut()
    {
        iscutting = true;
        currentblade = Instantiate(bladeTrail, transform);
        // The collider stays off until updatecut measures enough speed, so a click alone destroys
        // nothing.
        circle.enabled = false;
    }

    void stopcut(){
        iscutting = false;
        // Unparenting keeps the trail in the scene for two seconds without following the blade.
        currentblade.transform.SetParent(null);
        Destroy(currentblade, 2f);
        circle.enabled = false;

    }
    void trigger(Collider2D other){
        Debug.Log("something collided");
        Destroy(other.gameObject);
    }

    void OnTriggerEnter2D(Collider2D other){
        Debug.Log("something");
        Destroy(other.gameObject);
    }
}
