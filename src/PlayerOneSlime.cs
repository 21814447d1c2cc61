/*
 * Moves a 2D character from public calls or the keyboard. moveLeft, moveRight and stopMove set
 * direction flags and choose which of three sprite objects is active. Update turns those flags
 * into forces on the Rigidbody2D, or uses the Horizontal axis when neither flag is set. Jumps from
 * jumpHit or the W key need isGrounded and clear it, and a height test sets it again.
 */
using UnityEngine;

public class PlayerOneSlime : MonoBehaviour
{
    /// <summary>
    /// Holds the instance whose Awake ran last.
    /// </summary>
    public static PlayerOneSlime S;

    public GameObject idleCat;
    public GameObject jumpCat;
    public GameObject runCat;
    public float forceSpeed;
    public float topSpeed;

    public Vector2 Speed;
    public Vector2 JumpForce;

    public bool isGrounded;

    private bool isLeft;
    private bool isRight;

    float h;
    
    private Rigidbody2D rb2D;


    //Player
    void Awake()
    {
        idleCat.SetActive(true);
        runCat.SetActive(false);
        jumpCat.SetActive(false);
        S = this;
        rb2D=GetComponent<Rigidbody2D>();
    }

    public void moveLeft()
    {
        isLeft = true;
        idleCat.SetActive(false);
        runCat.SetActive(true);
        jumpCat.SetActive(false);


    }

    public void moveRight()
    {
        isRight = true;
        idleCat.SetActive(true);
        runCat.SetActive(false);
        jumpCat.SetActive(false);
    }

    public void stopMove()
    {
        isLeft = false;
        isRight = false;
        h = 0;
        idleCat.SetActive(true);
        runCat.SetActive(false);
        jumpCat.SetActive(false);
    }

    public void jumpHit()
    {
        if (isGrounded)
        {
            print("Jumping");
            isGrounded = false;
            rb2D.AddForce(new Vector2(0f, forceSpeed), ForceMode2D.Impulse);
            idleCat.SetActive(false);
            runCat.SetActive(false);
            jumpCat.SetActive(true);
        }
    }

    void Update()
    {

        // Any height at or below y = -1.8 counts as grounded; no collision is checked.
        if (this.transform.position.y <= -1.8f)
        {
          isGrounded = true;
       }


        // Unlike jumpHit, this keyboard path leaves the sprite objects unchanged.
        if (isGrounded && Input.GetKeyDown(KeyCode.W))
        {
            rb2D.AddForce(new Vector2(0f, forceSpeed), ForceMode2D.Impulse);
            isGrounded = false;
        }


        // Left wins if both flags are set. For example, isRight alone gives h = 1, which becomes a
        // force of 500 to the right.
        h = isLeft ? -1 : isRight ? 1 : Input.GetAxis("Horizontal");

        rb2D.AddForce(Vector2.right * 500 * h);

        if (rb2D.velocity.x > 0 || rb2D.velocity.x < 0)
        {
            // Moves only the x part toward 0, by up to 100, so any x speed up to 100 is cleared at
            // once: (8, -3) becomes (0, -3).
            rb2D.velocity = Vector2.MoveTowards(rb2D.velocity, new Vector2(0, rb2D.velocity.y), 100);
        }
        else
        {

        }

    }

}
