/*
 * Runs a step-by-step drag activity. stepCount picks the current entry of objs, and EnableObj
 * points the arrow at it. GotoNextstep advances the step until every entry is used, then
 * LevelFinished1 shows the finish buttons. EndDrag reads the object, parent and start position
 * that BeginDrag stored, so BeginDrag must come first for each drag.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneActivity : MonoBehaviour
{
	public float hitValue;
	public float sec;
	public GameObject nextBtn;
	public GameObject moreBtn;
	public GameObject doneBtn;
	public GameObject hAd;
	public GameObject arrow;
	public GameObject hand;
	public GameObject bg;
	public GameObject endObj;
	public GameObject pos;
	public Transform dragParent;
	public GameObject[] objs;
	public GameObject[] popups;
	public Sprite[] bgSprs;
	public string levelName;
	private int stepCount;
	private int childIndex;
	private float dist;
	private Vector3 startPos;
	private Sprite mySpr;
	private Transform tempParent;
	private GameObject curObj;
	private GameObject curHitObj;

	void Start ()
	{
		stepCount = 0;
		EnableObj ();
		hAd = GameObject.Find ("housead300x250");
		if (hAd != null) {
			hAd.HAdHideAndSetDefaultPos ();
		}
		// For DressAlign, the saved Grade (default 0) picks both the popup shown and the
		// background sprite, so it must be below the lengths of popups and bgSprs.
		if (levelName == "DressAlign" && popups.Length>0) {
			popups.Active (false);
			popups [PlayerPrefs.GetInt("Grade",0)].SetActive (true);
			bg.SetSprite (bgSprs [PlayerPrefs.GetInt ("Grade", 0)], 100f, true);
		}
	}
	void Update ()
	{
		
	}
	public void GotoNextstep ()
	{
		stepCount++;
		// Example: with three objs, the third call brings stepCount to 3 and finishes the level
		// instead of indexing past the array.
		if (stepCount >= objs.Length) {
			LevelFinished1 ();
		} else {
			EnableObj ();
		}
	}
	public void BeginDrag (GameObject obj)
	{
		curObj = obj;
		curHitObj = obj;
		startPos = curObj.transform.position;
		hand.HideHand ();
		curObj.SetRotation (0f, 0f, 0f);
		// The old parent and sibling index are saved so EndDrag can put the object back in the
		// same place in the hierarchy.
		if (dragParent != null) {
			childIndex = curObj.transform.GetSiblingIndex ();
			tempParent = curObj.transform.parent;
			curObj.transform.SetParent (dragParent);
		}
	}
	public void onDrag ()
	{
		curObj.getMousePosition ();
	}
	public void EndDrag ()
	{
		dist = curHitObj.getDistance (endObj);
		// Only a drop closer than hitValue to endObj hides the object; in every case it goes back
		// to its start position and rotation below.
		if (dist < hitValue) {
			SettingsManager.Instance.DropSnd ();
			curObj.SetActive (false);
		}
		if (dragParent != null) {
			curObj.transform.SetParent (tempParent);
			curObj.transform.SetSiblingIndex (childIndex);
		}
		curObj.transform.position = startPos;
		curObj.SetRotation (0f, 0f, 0f);
	}
	public void setSounds (int n)
	{
		SettingsManager.Instance.PlayParticleSnd (n);
	}
	public void StopSounds (int n)
	{
		SettingsManager.Instance.StopSounds ();
	}
	public void MoveObjWithFun (GameObject obj)
	{
		obj.moveTo (obj, pos, sec, this.gameObject, "LevelFinished1");
	}
	public void LevelDone ()
	{
		doneBtn.SetActive (true);
	}
	public void EnableObj ()
	{
		if (objs.Length > 0) {
			objs.EnableDrag (false);
			arrow.SetPositionAndVisible (objs [stepCount], true);
		}
	}
	public void ShowPopup ()
	{
		SettingsManager.Instance.BtnClickSnd ();
		arrow.SetActive (false);
		objs.EnableDrag (false);
		// popups is indexed by the same step counter as objs, so it needs an entry for each step
		// that opens a popup.
		popups [stepCount].SetActive (true);
	}
	public void LevelFinished1 ()
	{
		nextBtn.SetActive (true);
		SettingsManager.Instance.LevelFinishSnd ();
		if (hAd != null) {
			hAd.SetActive (true);
		}
		moreBtn.SetActive (true);
	}
}
