using UnityEngine.UI;
using UnityEngine;
using System;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

/// <summary>
/// Two drop tools (curId 0 and 1) animate onto the wood. Tool "3" then rubs, fading Woods[1] out
/// while Woods[2] fades in.
/// </summary>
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
			ExtensionMethods.moveTo (Woods [curId], movepos [0], movepos [1], 1f, gameObject, "NextTool");
		}
	}
	void NextTool(){
		SettingsManager.Instance.StopSounds();
		tool [curId].SetActive (true);
		ExtensionMethods.popUp (tool [curId], 0f, 1f, 1f);
		ExtensionMethods.arrowhandAnim (Hand, tool [curId], Woods [curId], 1f);
	}
	public void BeginDrag(GameObject obj)
	{
		ExtensionMethods.HideHand (Hand);
		curObj = obj;
		pos = curObj.transform.position;

	}
	public void onDrag()
	{
		ExtensionMethods.getMousePosition (curObj);
		if (curObj.name == "3") {
			float d = ExtensionMethods.getDistance (curObj, Woods [curId]);
			if (d < 1f) {
				ExtensionMethods.setAlpha (Woods [1], ExtensionMethods.getAlpha (Woods [1]) - 0.005f);
				ExtensionMethods.setAlpha (Woods [2], ExtensionMethods.getAlpha (Woods [2]) + 0.005f);
				ParticleInUse [0].Emit (3);
				loader.SetActive (true);
				scaleval = ExtensionMethods.getAlpha (Woods [2]);
				Bar.transform.localScale = new Vector3 (scaleval, 1f, 1f);
			}
			// Exact equality works only if the alpha clamps to exactly 1.
			if (ExtensionMethods.getAlpha (Woods [2]) == 1) {
				loader.SetActive (false);
				curObj.SetActive (false);
				NextBtn.SetActive (true);
			}

		}
	}
	public void endDrag(){
		float d = ExtensionMethods.getDistance (curObj, Woods [curId]);
		// curId < 2 keeps the rubbing tool from starting a drop animation.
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
		if (curId == 1) {
			Woods [curId - 1].SetActive (false);
			Woods [curId].SetActive (true);
		}
		curId++;
		NextTool ();
	}
}
