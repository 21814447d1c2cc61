/*
 * Runs the third guitar phase over Woods, with curId as the shared step. Tools 0 and 1 are dropped
 * within 3 units of Woods[curId] and play their animations. Tool 1 also swaps Woods[0] for
 * Woods[1]. At curId 2 the tool named "3" is rubbed within one unit of the wood, fading Woods[1]
 * out and Woods[2] in, and Woods[2] reaching full alpha shows NextBtn.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class GuitarMakethirdpart : MonoBehaviour {
	public GameObject[] tool;
	public GameObject[] Woods,LineAnim,ToolAnim,movepos;
	public GameObject Hand;
	public GameObject curObj;
	private Vector3 pos;
	public int curId;
	public GameObject loader,Bar,NextBtn;
	private float scaleval;
	public bool isDefaltstart;
	public float[] AnimTime;
	public ParticleSystem[] ParticleInUse;
	void Start () {
		if (isDefaltstart) {
			Woods [curId].moveTo (movepos [0], movepos [1], 1f, gameObject, "NextTool");
		}
	}
	void NextTool(){
		SettingsManager.Instance.StopSounds();
		tool [curId].SetActive (true);
		tool [curId].popUp (0f, 1f, 1f);
		Hand.arrowhandAnim (tool [curId], Woods [curId], 1f);
	}
	public void BeginDrag(GameObject obj)
	{
		Hand.HideHand ();
		curObj = obj;
		pos = curObj.transform.position;

	}
	public void onDrag()
	{
		curObj.getMousePosition ();
		if (curObj.name == "3") {
			float d = curObj.getDistance (Woods [curId]);
			if (d < 1f) {
				// Cross-fades by 0.005 per drag event, about 200 events to move Woods[2] from 0 to
				// 1.
				Woods [1].setAlpha (Woods [1].getAlpha () - 0.005f);
				Woods [2].setAlpha (Woods [2].getAlpha () + 0.005f);
				ParticleInUse [0].Emit (3);
				loader.SetActive (true);
				scaleval = Woods [2].getAlpha ();
				Bar.transform.localScale = new Vector3 (scaleval, 1f, 1f);
			}
			if (Woods [2].getAlpha () == 1) {
				loader.SetActive (false);
				curObj.SetActive (false);
				NextBtn.SetActive (true);
			}

		}
	}
	public void endDrag(){
		float d = curObj.getDistance (Woods [curId]);
		// Only the first two tools are accepted on release. The third works while dragging.
		if (d < 3f && curId < 2) {
			if (curId == 0) {
				SettingsManager.Instance.DropSnd();
			} else {
				SettingsManager.Instance.PlayParticleSnd(5);
			}
			startAnimTool ();
		}
		curObj.transform.position = pos;
	}
	void startAnimTool(){
		curObj.SetActive (false);
		if (curId == 1) {
			LineAnim [curId - 1].SetActive (false);
		}
		ToolAnim [curId].SetActive (true);
		LineAnim [curId].SetActive (true);
		Invoke ("NextAnimT", AnimTime [curId]);
	}
	void NextAnimT(){
		ToolAnim [curId].SetActive (false);
		// After the second tool the first wood sprite is hidden and the next is shown, ready for
		// the rubbing step.
		if (curId == 1) {
			Woods [curId - 1].SetActive (false);
			Woods [curId].SetActive (true);
		}
		curId++;
		NextTool ();
	}
}
