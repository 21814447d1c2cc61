/*
 * Pins five marker objects to the camera's screen corners and centre, and keeps their world
 * positions in BoundPos for other scripts, such as the throw game, to read.
 */
using UnityEngine;

public class Bounds : MonoBehaviour
{
    public GameObject[] bounds;
    public Vector3[] BoundPos;
    // Use this for initialization
    void Start()
    {
        // bounds needs at least five entries, and BoundPos gets the same length.
        BoundPos = new Vector3[bounds.Length];

        // The order is bottom-left, bottom-right, top-right, top-left, then centre, all at screen
        // depth 0.
        BoundPos[0] = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        BoundPos[1] = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
        BoundPos[2] = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        BoundPos[3] = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
        BoundPos[4] = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));

        bounds[0].transform.position = BoundPos[0];
        bounds[1].transform.position = BoundPos[1];
        bounds[2].transform.position = BoundPos[2];
        bounds[3].transform.position = BoundPos[3];
        bounds[4].transform.position = BoundPos[4];
    }
}
