/*
 * Plays a looping eye blink on a UI Image, with the sprite set, position and scale chosen by an id
 * from 0 to 4, and can swap the body sprite too. Start applies the id and hides the image. While
 * isScriptControl is on, enabling the object starts a blink coroutine and disabling it stops the
 * coroutine. Each blink shows frames 0, 1, 2, 1, 0 over about 0.55 seconds, hides the image, then
 * schedules the next blink 2 to 3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EyeBlinkControl : MonoBehaviour
{
	public bool isScriptControl;
	public bool isBodyChange;
	public int myId;
	public GameObject body;
	public GameObject[] myPos;
	public Sprite[] sprs0;
	public Sprite[] sprs1;
	public Sprite[] sprs2;
	public Sprite[] sprs3;
	public Sprite[] sprs4;
	public Sprite[] bodySprs;

	Image myImg;
	Sprite[] curSprs;


	// Start is called before the first frame update
	void Start()
	{
		myImg = GetComponent<Image>();
		InitEyeSetup(myId);
		myImg.enabled = false;
	}

	public void InitEyeSetup(int Id)
	{
		SetSprite(Id);
		SetPosition(Id);
		// The body sprite is set by the same id, so bodySprs must have an entry at that index.
		if (isBodyChange) SetBodySprite(Id);
	}

	public void SetBodySprite(int n)
	{
		if (bodySprs.Length > 0)
		{

			body.SetSprite(bodySprs[n], 100, true);
		}
	}

	/// <summary>
	/// An id outside 0 to 4 still updates myId but leaves curSprs unchanged.
	/// </summary>
	public void SetSprite(int n)
	{
		myId = n;
		if (myId == 0)
		{
			curSprs = sprs0;
		}
		else if (myId == 1)
		{
			curSprs = sprs1;
		}
		else if (myId == 2)
		{
			curSprs = sprs2;
		}
		else if (myId == 3)
		{
			curSprs = sprs3;
		}
		else if (myId == 4)
		{
			curSprs = sprs4;
		}
	}

	/// <summary>
	/// When myPos is empty nothing changes, not even myId; otherwise the object copies the position
	/// and scale of myPos[n].
	/// </summary>
	public void SetPosition(int n)
	{
		if (myPos.Length > 0)
		{
			myId = n;
			gameObject.SetPosition(myPos[myId]);
			gameObject.SetScale(myPos[myId]);
		}
	}


	/// <summary>
	/// On the first enable, OnEnable runs before Start sets myImg, and the wait of at least 2
	/// seconds lets Start finish before myImg is used.
	/// </summary>
	IEnumerator StartEyeBlink(float delay)
	{
		yield return new WaitForSeconds(delay);
		myImg.enabled = true;
		myImg.gameObject.SetSprite(curSprs[0], 100, true);
		yield return new WaitForSeconds(0.1f);
		myImg.gameObject.SetSprite(curSprs[1], 100, true);
		yield return new WaitForSeconds(0.1f);
		myImg.gameObject.SetSprite(curSprs[2], 100, true);
		yield return new WaitForSeconds(0.2f);
		myImg.gameObject.SetSprite(curSprs[1], 100, true);
		yield return new WaitForSeconds(0.1f);
		myImg.gameObject.SetSprite(curSprs[0], 100, true);
		yield return new WaitForSeconds(0.05f);
		myImg.enabled = false;
		// Each pass starts the next one and then ends, so one loop stays alive until OnDisable
		// calls StopAllCoroutines.
		StartCoroutine(StartEyeBlink(Random.Range(2f, 3f)));
	}

	void OnEnable()
	{
		if (isScriptControl)
		{
			// CancelInvoke does not stop coroutines; OnDisable stops the loop, so only one runs.
			CancelInvoke("StartEyeBlink");
			StartCoroutine(StartEyeBlink(Random.Range(2f, 3f)));
		}
	}

	void OnDisable()
	{
		if (isScriptControl)
		{
			myImg.enabled = false;
			CancelInvoke("StartEyeBlink");
			StopAllCoroutines();
		}
	}
}
