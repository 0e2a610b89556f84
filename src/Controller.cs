using UnityEngine;


/// <summary>
/// Player movement with a ground check, a limited number of air jumps, a shift-key run and sprite
/// flipping.
/// </summary>
public class Controller : MonoBehaviour
{
    //controlling players speed and extra jump
    public float speed;
    private float moveinput;

    
    //Second Jump
    public float jumpforce;


    //animation
    private Animator myanimation;

    private Rigidbody2D mycharacter;

    private bool isGround;
    public Transform groundcheck;
    public float checkRadius;
    public LayerMask whatisground;

    //Extra Jump
    private int extraJump;
    /// <summary>
    /// Number of extra jumps granted again on each frame the ground check passes.
    /// </summary>
    public int extrajumpvalue;

    //Facing player around
    private bool facingright = true;
    
    
    // Start is called before the first frame update
    void Start()
    {

        // The character starts with the full number of extra jumps before any ground check.
        extraJump = extrajumpvalue;

        mycharacter = GetComponent<Rigidbody2D>();
        myanimation = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        //sriving fluid player movement
        if (isGround == true)
        {
            // Refilled on every grounded frame, so jumps are used up only while airborne.
            extraJump = extrajumpvalue; 
        }


        //for when the player needs the second jump for more reach
        if (Input.GetKeyDown(KeyCode.UpArrow) && extraJump > 0) 
        {
            // Setting velocity directly replaces any fall speed, so each jump reaches the same
            // height.
            mycharacter.velocity = Vector2.up * jumpforce; 
            extraJump --;
        }

        else if (Input.GetKeyDown(KeyCode.UpArrow) && extraJump == 0 && isGround == true) //player jumps buy doesnt have the extra jump
        {
            // Allows a jump from the ground when no extra jumps are configured.
            mycharacter.velocity = Vector2.up * jumpforce;
        }  

        // The ground check happens inside, so this frame's jump logic uses the previous frame's
        // result.
        HandleMovement();
    }

    //this function takes into movement
    private void HandleMovement()
    {
        // CHECKS if the player is on the ground
        isGround = Physics2D.OverlapCircle(groundcheck.position, checkRadius, whatisground);
        
        // Allows the play to move side to side
        moveinput = Input.GetAxis("Horizontal");
        // Only horizontal velocity is replaced, so gravity and jumps keep their vertical speed.
        mycharacter.velocity = new Vector2 (moveinput * speed, mycharacter.velocity.y);

        //Allow the class animation to change 
        myanimation.SetFloat("speedMove", Mathf.Abs(moveinput));

        //allows the player to run when shift is pressed
        if (Input.GetKey(KeyCode.LeftShift))
        {
            // Overwrites the walking speed set above, e.g. a speed of 5 with full input gives 10.
            mycharacter.velocity = new Vector2(moveinput * speed * 2f, mycharacter.velocity.y);
        }
    
        //telling the player what way it can face 
        if (facingright == false && moveinput > 0)
        {
            flip();
        }

        else if (facingright == true && moveinput < 0)
        {
            flip();
        }

    }

    //function that works out the movement when the player is facing a direction 
    private void flip()
    {
        facingright = !facingright;
        Vector3 Scaler = transform.localScale; //a variable that stored the vector3 needed for the y and z access 
        // Negating the x scale mirrors the sprite and any children without rotating it.
        Scaler.x = Scaler.x * -1; // allow the reversal of the x access on the player
        transform.localScale = Scaler; 
    }


}
