/*
 * Runs one basketball throw at a time. While the mouse is held, the player aims and sees a dotted
 * arc of pre-made trajectory points. On release, the scene ball is launched with a velocity
 * running from the ball to the pointer. isBallThrown blocks all input from the release until
 * resetBall places the ball at a random x and rebuilds the points. A trigger named BallHit counts
 * a basket and clears IsHit, while a Floor collision resets the ball; if IsHit is still set at
 * that reset, the throw counts as a miss and lives are taken through TopPanelTailor.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BasketBallThrow : MonoBehaviour
{
    Bounds bound;
    /// <summary>
    /// Scales the pointer offset into a velocity; an offset of (1, 2) world units gives (20, 40).
    /// </summary>
    private float power = 20;
    private int numOfTrajectoryPoints = 40;

    public GameObject TrajectoryPointPrefeb;
    public GameObject BallPrefb;
    public GameObject LeftBound;
    public GameObject RightBound;
    public EdgeCollider2D StandCollider;
    public Text score_txt;

    private GameObject ball;

    private bool isPressed;
    private bool isBallThrown;
    /// <summary>
    /// Set at release and cleared only by a basket, so if it is still true when the ball is reset,
    /// the throw was a miss.
    /// </summary>
    private bool IsHit;
    private List<GameObject> trajectoryPoints;
    /// <summary>
    /// Starting position of the ball, read once in Start; resetBall keeps its y and z and picks
    /// only a new x.
    /// </summary>
    Vector3 ballPos;
    int BallCount;
    int missCount;
    // Use this for initialization
    void Start()
    {
        bound = GameObject.Find("WorldBorder").GetComponent<Bounds>();
        isPressed = false;
        // Input waits until resetBall has placed the ball and made its trajectory points.
        isBallThrown = true;
        ballPos = BallPrefb.transform.position;
        // Both are delayed so Bounds.Start has had time to fill BoundPos before they read it.
        Invoke("resetBall", 0.2f);
        Invoke("setStage", 0.2f);
    }

    // instantiates trajectory points
    private void createPoints()
    {
        trajectoryPoints = new List<GameObject>();
        for (int i = 0; i < numOfTrajectoryPoints; i++)
        {
            GameObject trajectoryPoint = Instantiate(TrajectoryPointPrefeb);
            trajectoryPoint.GetComponent<Renderer>().enabled = false;
            trajectoryPoints.Insert(i, trajectoryPoint);
        }
    }

    // removes all trajectory points in the scene
    private void removePoints()
    {
        for (int i = 0; i < trajectoryPoints.Count; i++)
        {
            Destroy(trajectoryPoints[i].gameObject);
        }
        trajectoryPoints.Clear();
    }

    void Update()
    {
        if (isBallThrown)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            //on first user's input
            if (!isBallThrown)
            {
                isPressed = true;

                if (!ball)
                    createBall();
            }

        }
        else if (Input.GetMouseButtonUp(0))
        {
            //when user releases
            if (isPressed)
            {
                isPressed = false;

                if (!isBallThrown)
                {
                    // The points are destroyed here and created again in resetBall, so each throw
                    // gets a fresh set.
                    removePoints();
                    IsHit = true;
                    BallPrefb.GetComponent<Rigidbody2D>().gravityScale = 1;
                    throwBall();
                }
            }
        }
        if (isPressed)
        {
            // Aim is recomputed every frame while the button is held; the preview uses the force
            // divided by the ball's mass as its launch velocity.
            Vector3 direction = GetForceFrom(ball.transform.position, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100)));
            
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            // Turns this object to point along the aim.
            transform.eulerAngles = new Vector3(0, 0, angle);
            
            setTrajectoryPoints(transform.position, direction / ball.GetComponent<Rigidbody2D>().mass);
           
        }
       
    }

    // uses the ball already placed in the scene
    private void createBall()
    {
        ball = BallPrefb;
    }

    // throws the ball
    private void throwBall()
    {
        ball.SetActive(true);
        ball.GetComponent<Rigidbody2D>().simulated = true;
        ball.GetComponent<Rigidbody2D>().velocity = GetForceFrom(ball.transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition));
        isBallThrown = true;
        
    }

    // calculates throw force as a vector
    private Vector2 GetForceFrom(Vector3 fromPos, Vector3 toPos)
    {
        return (new Vector2(toPos.x, toPos.y) - new Vector2(fromPos.x, fromPos.y)) * power;
    }

    //sets trajectory points
    private void setTrajectoryPoints(Vector3 pStartPosition, Vector3 pVelocity)
    {
        // Splits the velocity into speed and angle, then samples x = v·t·cos, y = v·t·sin − g·t²/2
        // at t = 0.1, 0.2 … 4.0 for the 40 points; with velocity (20, 40) and g of 9.81, the first
        // point sits (2, 3.95) from the start.
        float velocity = Mathf.Sqrt((pVelocity.x * pVelocity.x) + (pVelocity.y * pVelocity.y));
        float angle = Mathf.Rad2Deg * (Mathf.Atan2(pVelocity.y, pVelocity.x));
        float fTime = 0;
        fTime += 0.1f;
        for (int i = 0; i < numOfTrajectoryPoints; i++)
        {
            float dx = velocity * fTime * Mathf.Cos(angle * Mathf.Deg2Rad);
            float dy = velocity * fTime * Mathf.Sin(angle * Mathf.Deg2Rad) - (Physics2D.gravity.magnitude * fTime * fTime / 2.0f);
            Vector3 pos = new Vector3(pStartPosition.x + dx, pStartPosition.y + dy, 2);
            trajectoryPoints[i].transform.position = pos;
            trajectoryPoints[i].GetComponent<Renderer>().enabled = true;
            // Each dot is turned along the slope of the curve at its own time.
            trajectoryPoints[i].transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(pVelocity.y - Physics.gravity.magnitude * fTime, pVelocity.x) * Mathf.Rad2Deg);
             
            fTime += 0.1f;

        }
    }
    void OnTriggerEnter2D(Collider2D obj)
    {
        print("sadasdasd");
        if (obj.gameObject.name == "BallHit")
        {
            StandCollider.enabled = false;
            
            BallCount++;
            // Clearing IsHit stops the following reset from counting this throw as a miss.
            IsHit = false;
            score_txt.text = BallCount.ToString();
            TopPanelTailor.instance.updateScore(10);
        }
    }
    void OnCollisionEnter2D(Collision2D obj)
    {
        if (obj.gameObject.name == "Floor")
        {
            print("fghdfgfdgfdg");
            // Resets only while the ball is simulated and its vertical speed is below 0.5, which
            // any downward speed also satisfies.
            if (ball.GetComponent<Rigidbody2D>().velocity.y < 0.5f && ball.GetComponent<Rigidbody2D>().simulated)
            {
                resetBall();
            }
        }
    }
    void resetBall()
    {
        if (isBallThrown && IsHit)
        {
            IsHit=false;
            missCount++;
            // The first and second misses take one life each; from the third miss on, each miss
            // takes three.
            if (missCount < 3)
            {
                TopPanelTailor.instance.RemoveLife(1);
            }
            else
            {
                TopPanelTailor.instance.RemoveLife(3);
            }
        }
        StandCollider.enabled = true;
        BallPrefb.GetComponent<Rigidbody2D>().gravityScale = 0.2f;
        // Turning simulation off holds the ball still until throwBall turns it back on.
        BallPrefb.GetComponent<Rigidbody2D>().simulated = false;
        Vector3 temp = bound.BoundPos[1];
        // The new x lies between half a unit left of the bottom-right corner and two units left of
        // the screen centre.
        temp.x = UnityEngine.Random.Range(bound.BoundPos[1].x - 0.5f, bound.BoundPos[4].x - 2f);

        temp.y = ballPos.y;
        temp.z = ballPos.z;
        BallPrefb.transform.position = temp;
        createPoints();
        // Input reopens only after the new points exist, since Update writes to them while the
        // player aims.
        isBallThrown = false;
        
    }
    void setStage()
    {
        // Places the stand 1.5 units right of the bottom-left corner, keeping its own height and
        // depth; the side bounds then take the x of bounds[0] and bounds[1] in the same way.
        Vector3 postemp=bound.BoundPos[0];
        postemp.y = StandCollider.transform.position.y;
        postemp.x += 1.5f;
        postemp.z = StandCollider.transform.position.z;
        StandCollider.gameObject.transform.position = postemp;

        postemp = bound.bounds[0].transform.position;
        postemp.y = LeftBound.transform.position.y; 
        postemp.z = LeftBound.transform.position.z;
        LeftBound.transform.position = postemp;

        postemp = bound.bounds[1].transform.position;
        postemp.y = RightBound.transform.position.y;
        postemp.z = RightBound.transform.position.z;
        RightBound.transform.position = postemp;
    }
}
