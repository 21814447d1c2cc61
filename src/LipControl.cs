/*
 * Animates mouth sprites on a UI Image in a loop of frames 0, 1, 2, 1, 0 lasting about 0.55
 * seconds, with no pause between loops. Start always selects sprite set 0 and position 0.
 * StartAnim and StopAnimation, which only act when isScriptControl is on, begin and end the loop
 * from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LipControl : MonoBehaviour
{
	public bool isScriptControl;
	public int myId;
	public GameObject[] myPos;
	public Sprite[] sprs0;
	public Sprite[] sprs1;
	public Sprite[] sprs2;
	public Sprite[] sprs3;
	public Sprite[] sprs4;


	Image myImg;
	Sprite[] curSprs;


	// Start is called before the first frame update
	void Start()
	{
		myImg = GetComponent<Image>();
		InitLipSetup();

		print("LipStart");
	}

	/// <summary>
	/// Always uses set 0 and position 0; another id needs SetSprite or SetPosition afterwards.
	/// </summary>
	public void InitLipSetup()
	{
		SetSprite(0);
		SetPosition(0);
	}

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

	public void SetPosition(int n)
	{
		if (myPos.Length > 0)
		{
			myId = n;
			gameObject.SetPosition(myPos[myId]);
			gameObject.SetScale(myPos[myId]);
		}
	}


	IEnumerator StartLipAnim(float delay)
	{
		yield return new WaitForSeconds(0f);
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
		// Restarting right away keeps the mouth moving until StopAllCoroutines is called; unlike
		// the eye blink, the image is never hidden.
		StartCoroutine(StartLipAnim(0));
	}


	public void StartAnim()
	{
		if (isScriptControl)
		{
			// Stopping first keeps a second call from running two loops at once.
			StopAllCoroutines();
			StartCoroutine(StartLipAnim(0));
		}

	}

	public void StopAnimation()
	{
		if (isScriptControl)
		{
			// Resets to the first frame before stopping, so the mouth rests on frame 0 and stays
			// visible.
			myImg.gameObject.SetSprite(curSprs[0], 100, true);
			StopAllCoroutines();
		}
	}
}
