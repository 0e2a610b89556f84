/*
 * Lets the player drag this object with the mouse while keeping the grab offset, and destroys any
 * trigger collider it enters. While the object is held and no object named paint remains, it sets
 * timepass, which Timer reads to hold off the game-over scene, and then loads Bag_5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ClickDrag : MonoBehaviour
{

   float startPosX;
   float startPosY;

   bool isBeingHeld = false;
   Rigidbody2D rb;

   public bool timepass;
    private CircleCollider2D circle;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        circle = GetComponent<CircleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(isBeingHeld == true)
        {
            Vector3 mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            gameObject.transform.localPosition = new Vector3(mousePosition.x - startPosX,
                                                            mousePosition.y - startPosY,
                                                            0);
            // This check only runs while the object is held, so the scene changes only on a frame
            // where dragging is in progress.
            if(GameObject.Find("paint") == null)
            {
                timepass = true;
                SceneManager.LoadScene("Bag_5");
            }
        }
    }

    void OnMouseDown()
    {
        if(Input.GetMouseButtonDown(0))
        {
            Vector3 mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

            // The offset between cursor and object stops the object from jumping its centre onto
            // the cursor. For example, a cursor at x 2.0 over an object at x 1.5 gives 0.5.
            startPosX = mousePosition.x - this.transform.localPosition.x;
            startPosY = mousePosition.y - this.transform.localPosition.y;

            isBeingHeld = true;

        }
    }

    void OnMouseUp()
   {
       isBeingHeld = false;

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
