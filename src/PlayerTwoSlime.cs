/*
 * Moves a second character toward a ball on its own. While the ball is below ballControl.centerPos
 * and ballControl.isComp is true, it slides toward a point one unit right of the ball and jumps
 * once when close. The Up Arrow key jumps while grounded.
 */
using UnityEngine;

public class PlayerTwoSlime : MonoBehaviour
{
    public static PlayerTwoSlime S;

    public float forceSpeed;
    public float topSpeed;

    public Vector2 Speed;
    public Vector2 JumpForce;

    public bool isGrounded;

    public GameObject ball;
    Ball ballControl;

    private Rigidbody2D rb2D;

    bool isKick;
    bool isFailed;


    //Player
    void Awake()
    {
        S = this;
        rb2D = GetComponent<Rigidbody2D>();
        ballControl = ball.GetComponent<Ball>();
    }
    void Update()
    {
        if (this.transform.position.y <= -1.8f)
        {
            isGrounded = true;
        }

        if (isGrounded && Input.GetKeyDown(KeyCode.UpArrow))
        {
            rb2D.AddForce(new Vector2(0f, forceSpeed), ForceMode2D.Impulse);
            isGrounded = false;
        }

        if (rb2D.velocity.x > 0 || rb2D.velocity.x < 0)
        {
            // Pulls x speed toward 0 by at most 5 per frame; for example, 12 becomes 7.
            rb2D.velocity = Vector2.MoveTowards(rb2D.velocity, new Vector2(0, rb2D.velocity.y), 5);
        }

        float dis = Vector2.Distance(ball.transform.position, transform.position);

        if (ball.transform.position.y < ballControl.centerPos.transform.position.y && ballControl.isComp == true && isFailed == false)
        {
            // Sets the transform directly, moving at most 1 unit per frame. The Vector2 is widened
            // to a position with z = 0.
            gameObject.transform.position = Vector2.MoveTowards(transform.position, new Vector2(ball.transform.position.x + 1f, transform.position.y), 1f);
            if (dis < 2.3f && isKick == false)
            {
                isKick = true;
                rb2D.AddForce(new Vector2(0f, forceSpeed), ForceMode2D.Impulse);
                isGrounded = false;
            }
        }

        // Both flags reset only once the ball is more than 3 units away, so each approach gives at
        // most one jump.
        if (dis > 3f)
        {
            isKick = false;
            isFailed = false;
        }

        // Within 1.8 units the chase stops until that reset.
        if (dis < 1.8f)
        {
            isFailed = true;
        }

    }

}
