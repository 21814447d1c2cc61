/*
 * Runs the second guitar phase, with curId stepping through six tools. Tools 0 to 3 are dropped on
 * the wood and play their ToolAnim and LineAnim for AnimTime[curId]. After tool 1 the wood waits
 * for woodclk, which swaps the sprite and moves on. Tools named "5" and "6" are instead rubbed
 * over Woods[curId], fading it in until its alpha reaches 0.98. After the sixth, the next button
 * appears.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using System;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class GuitarMakePart2 : MonoBehaviour {
	public GameObject[] movepos;
	public GameObject wood;
	public GameObject curObj;
	public GameObject[] tool,ToolAnim,LineAnim,outerLine,Woods;
	private Vector3 pos;
	public GameObject Runobj;
	public GameObject Hand,Arrow,loader,Bar,Next,nextBtn;
	public bool isDefaulStart;
	private float dist,scaleval;
	public int curId;
	public int hitValue;
	public Sprite woodSprs;
	public float[] AnimTime;
	public ParticleSystem[] ParticleSet;
	void Start () {
		if (isDefaulStart) {
			wood.EnableDrag (false);
			startTool ();
		}
	}
	void startTool(){

		wood.moveTo (movepos [0], movepos [1], .5f, gameObject, "nextTool");
	}
	void nextTool()
	{
		Hand.arrowhandAnim (tool[curId], wood, 1f);
		tool [curId].SetActive (true); 
		tool [curId].popUp (0f, 1f, 1f);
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
		// Only the rubbing tools react while dragging. The others act on release in EndDrag.
		if (curObj.name == "5"||curObj.name == "6") {
			dist = curObj.getDistance (Woods [curId]);
			if (dist < 3f) {
				if (curObj.name == "5") {
					ParticleSet [0].Emit (3);
				} else {
					ParticleSet [1].Emit (3);
				}
				// Raises alpha by 0.005 per drag event, about 196 events from 0 to 0.98. The same
				// value drives the progress bar.
				Woods [curId].setAlpha (Woods [curId].getAlpha () + 0.005f);
				loader.SetActive (true);
				scaleval = Woods [curId].getAlpha ();
				Bar.transform.localScale = new Vector3 (scaleval, 1f, 1f); 
				if (Woods [curId].getAlpha () >= 0.98f) {
					
					curObj.SetActive (false);
					curId++;
					if (curId < 6) {
						nextTool ();
					} else {
						
						nextBtn.SetActive (true);
					}
				}
			
			}
			// Once scaleval has reached 0.98 the loader stays hidden, even on later drag events
			// outside the 3-unit range.
			prograssbarcheck ();

		} 
	}
	void prograssbarcheck(){
		if (scaleval >= 0.98f) {
			loader.SetActive (false);
			Bar.SetScale (0f, 1f, 1f);
		}
	}
	public void EndDrag()
	{
		dist = curObj.getDistance (wood);
		if (dist < hitValue) {
			if(curId==0||curId==2){
				SettingsManager.Instance.DropSnd();
				print ("pencil");
			}
			
			// Only tools 0 to 3 are dropped. The rubbing tools ignore release.
			if (curId < 4) {
				setpartAnim ();
			}
		} 

		curObj.transform.position = pos;
	}
	void setpartAnim(){
		curObj.SetActive (false);
		// Tools 1 and 3 replace the previous line with an outer line and play the drilling sound.
		if (curId == 1 || curId == 3) {
			print ("SoundPLayed------------->" + curId);
			SettingsManager.Instance.PlayParticleSnd(5);
			LineAnim[curId-1].SetActive (false);
			outerLine [curId].SetActive (true);
		}
		print ("curId------>" + curId);
		ToolAnim [curId].SetActive (true);
		LineAnim [curId].SetActive (true);
		Invoke ("StartNextTool", AnimTime [curId]);
	}
	void StartNextTool(){
		ToolAnim [curId].SetActive (false);
		SettingsManager.Instance.StopSounds();
		// After tool 1, curId is not raised here. The game waits for a wood click, and woodclk
		// hides outerLine[1] and advances.
		if (curId == 1) {
			Arrow.SetPositionAndVisible (wood, true);
			wood.EnableDrag (true);
		} else {
			curId++;
			nextTool ();
		}
	}
	public void woodclk(){
		outerLine[curId].SetActive (false);
		wood.SetSprite (woodSprs, 100, true);
		wood.EnableDrag (false);
		curId++;
		nextTool ();
	}
}
