/*
 * Moves the object it sits on and handles its hits in the shooter scene. While isActive, the
 * object travels along x at speed and is destroyed once past rightEnd or leftEnd. A floating
 * object also bobs between limits taken from the GalaxyShooter bounds, and a gravity-destroyed one
 * is removed after falling well below them. On a trigger contact with an object named ASTROIDS or
 * ENEMY left of a threshold, the target is shown as hit and score and coins are added.
 */
using UnityEngine;

public class laser_beam : MonoBehaviour
{
    private GalaxyShooter galaxy;
    public GameObject rightEnd;
    public GameObject leftEnd;
    public float speed = 10f;

    public bool isRight = true;
    public bool isLeft;
    public bool isActive;
    private bool isTop = true;
    private bool isBottom;
    public bool isFloating, isGravityDestroy;

    private void Start()
    {
        // Found by the object name GalaxyManager; the bound reads in Update and OnTriggerEnter2D
        // depend on it.
        galaxy = GameObject.Find("GalaxyManager").GetComponent<GalaxyShooter>();
    }

    // Update is called once per frame
    void Update()
    {
        // Translate moves in local space by speed units per second, scaled by deltaTime.
        if (isActive)
        {
            if (isRight)
            {
                transform.Translate(Vector3.right * Time.deltaTime * speed);
                if(transform.position.x > rightEnd.transform.position.x)
                {
                    Destroy(this.gameObject);
                }
            }
            if (isLeft)
            {
                transform.Translate(Vector3.left * Time.deltaTime * speed);
                if (transform.position.x < leftEnd.transform.position.x)
                {
                    Destroy(this.gameObject);
                }
            }
        }
        // Moves 0.03 units per frame: up until 2 units below topBound, then down until 1.5 units
        // above bottomBound. With bounds 5 and -5 it turns at y 3 and -3.5. Exactly one of isTop
        // and isBottom is true at any time, so each frame moves in one direction only.
        if (isFloating)
        {
            Vector3 pos = transform.position;
            if(isTop)
            {
                if (transform.position.y < galaxy.topBound - 2f)
                {
                    pos.y += 0.03f;
                }
                else
                {
                    isTop = false;
                    isBottom = true;
                }
            }
            if(isBottom)
            {
                if (transform.position.y > galaxy.bottomBound + 1.5f)
                {
                    pos.y -= 0.03f;
                }
                else
                {
                    isTop = true;
                    isBottom = false;
                }
            }
            transform.position = pos;
        }
        // The object is removed once it is 4 units below the bottom bound.
        if(isGravityDestroy)
        {
            if(transform.position.y < galaxy.bottomBound - 4f)
            {
                Destroy(this.gameObject);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D obj)
    {
        print("From Laser: " + obj.gameObject.name);
        string name = obj.gameObject.name;
        if(name == "ASTROIDS")
        {
            // Hits count only left of half the right bound plus 1.5; for example, rightBound 9
            // gives x < 6, so objects just entering from the right cannot be hit.
            if(obj.gameObject.transform.position.x < (galaxy.rightBound/2f) + 1.5f)
            {
                // The asteroid is made invisible and its collider switched off, and its first two
                // children are shown. Its new name fails the ASTROIDS check on later contacts, so
                // each asteroid scores 10 and one coin only once.
                obj.gameObject.GetComponent<SpriteRenderer>().color = Color.clear;
                obj.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                obj.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                obj.gameObject.transform.GetChild(1).gameObject.SetActive(true);
                obj.gameObject.name = "Hit";
                TopPanelTailor.instance.updateScore(10);
                TopPanelTailor.instance.addCoins(1);
            }
        }
        if (name == "ENEMY")
        {
            if (obj.gameObject.transform.position.x < (galaxy.rightBound / 2f) + 1.5f)
            {
                // A hit enemy falls and spins under physics; renaming it, as for asteroids, stops
                // further hits from awarding coins.
                obj.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                obj.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 40f;
                obj.gameObject.transform.GetChild(2).gameObject.SetActive(true);
                obj.gameObject.transform.GetChild(3).gameObject.SetActive(true);
                obj.gameObject.transform.GetChild(4).gameObject.SetActive(true);
                obj.gameObject.name = "Hit";
                TopPanelTailor.instance.addCoins(1);
            }
        }
    }
}
