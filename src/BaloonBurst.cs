/*
 * Spawns rising balloons and records each one in balloonList, which the balloonControl on every
 * balloon edits as it pops or leaves. Start sizes the first prefab, places the border markers,
 * then schedules CreateBalloon. A balloon's name tells its kind: a food sprite index or "99",
 * which balloonControl parses on tap.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class BaloonBurst : MonoBehaviour 
{
    public Text animTxt;
	public Transform balloonParent;
	public int score = 0;
	public GameObject[] baloonObjs;
	public GameObject[] barders;

    public Sprite[] foodSpr;

    public ParticleSystem[] BalloonBlast;
    public ParticleSystem[] BalloonBlast2;
    public ParticleSystem BombBlast2; 


    public List<GameObject> balloonList = new List<GameObject>();

	private float balloonHalfWidth = 0f;
	private float balloonHalfHeight = 0f;

	private Vector3[] barderPoses;
	void Start () 
	{
	
		// Half sizes from the first prefab are used for every balloon, whatever its prefab or
		// random scale.
		balloonHalfWidth = baloonObjs [0].GetComponent<SpriteRenderer> ().bounds.size.x / 2f;
		balloonHalfHeight = baloonObjs [0].GetComponent<SpriteRenderer> ().bounds.size.y / 2f;

		// Needs at least five barders, placed at bottom-left, bottom-right, top-right, top-left
		// and screen centre in world space.
		barderPoses = new Vector3[barders.Length];
		barderPoses[0] = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		barderPoses[1] = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0));
		barderPoses[2] = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		barderPoses[3] = Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0));
		barderPoses[4] = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width/2, Screen.height/2, 0));

		barders [0].transform.position = barderPoses [0];
		barders [1].transform.position = barderPoses [1];
		barders [2].transform.position = barderPoses [2];
		barders [3].transform.position = barderPoses [3];
		barders [4].transform.position = barderPoses [4];

        // First balloon comes after 0.6 seconds, then one every 0.4; the method is named as a
        // string, so renaming it stops spawning.
        InvokeRepeating("CreateBalloon", 0.6f, 0.4f);
	}

	void Update () 
	{
		
	}

	/// <summary>
	/// Index i is the balloon's place in balloonList; the BalloonBlast effects are reused in turn
	/// when more balloons are alive than there are effects.
	/// </summary>
	public void balloonPopEffect(int i)
	{
		BalloonBlast [i % BalloonBlast.Length].transform.position = balloonList [i].transform.position;
		BalloonBlast [i % BalloonBlast.Length].Play ();
	}

	public void BombBlast(GameObject obj)
	{
		BombBlast2.transform.position = obj.transform.position;
		BombBlast2.Play();
	}

	void CreateBalloon()
	{
		int ran = Random.Range (0, baloonObjs.Length);
		// Range(0, 3) gives 0, 1 or 2, and 2 becomes 0, so about two balloons in three carry food
		// and one in three is named "99".
		int bad = Random.Range (0, 3);
		if (bad >= 2) {
			bad = 0;
		}

        int ranFood = Random.Range(0, foodSpr.Length);
        GameObject balloon = Instantiate (baloonObjs [ran]);
		balloon.transform.SetParent (balloonParent);
		float s = Random.Range (0.7f, 1f);
		balloon.transform.localScale = new Vector3 (s, s, s);
		Vector3 balloonPos = Vector3.zero;
		// Starts 10 units below the world origin, with x chosen so the whole balloon stays between
		// the left and right screen edges.
		balloonPos.y -= 10;
		balloonPos.x = Random.Range (barderPoses [0].x + balloonHalfWidth, barderPoses [1].x - balloonHalfWidth);
		balloon.transform.position = balloonPos;

		balloon.SetActive (true);
		Rigidbody2D body = balloon.GetComponent<Rigidbody2D> ();
		// Both bounds are negative, so the body floats upward slowly.
		body.gravityScale = Random.Range (-0.1f, -0.2f);
        if (bad == 0)
        {
            balloon.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = foodSpr[ranFood];
            balloon.transform.GetChild(0).gameObject.SetActive(true);
            balloon.name = ranFood.ToString();
        }
        else
        {
            balloon.name = "99";
        }

		balloonList.Add (balloon);
	}
}
