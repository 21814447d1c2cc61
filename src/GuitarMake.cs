/*
 * Guides the first guitar-body phases, using Startint as a shared index into tool, line and
 * Animations. Tools 0 and 1 are dropped on the wood. Startint then jumps to 3, and the wood waits
 * for a click (WoodClk) that swaps its sprite and sets Firstpart. Drops then run the drawing tools
 * up to index 10, which sets Secondpart, and a drilling chain driven by val sets thirdpart. A tool
 * named "Spray" is handled only while dragging, by fading Wood1 in.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using System;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class GuitarMake : MonoBehaviour {
	public GameObject[] movepos,Animations,tool,line,outerline,lineAnims,drilAnim;
	public GameObject wood;
	public GameObject curObj;
	private Vector3 pos;
	public GameObject Runobj;
	public GameObject Hand,Arrow,Wood1,NextBtn,Loader,Bar;
	private float scaleVal;
	public bool isDefaultStart;
	public bool isFirstLine;
	public bool Firstpart,Secondpart,thirdpart;
	public int Startint;int cnt;
	public float[] AnimTime,DrillTime,drilAnim1;
	public int click;
	public int val;
	public Sprite[] woodsprs;
	public ParticleSystem[] AllParticles;
	void Start () 
	{
		wood.EnableDrag (false);
		if (isDefaultStart) {
			wood.moveTo (movepos [0], movepos [1], 1f, gameObject, "nextTool");
		} 
	}
	void nextTool(){
		tool [Startint].SetActive (true); 
		tool [Startint].popUp (0f, 1f, 1f);
		Hand.arrowhandAnim (tool[Startint], wood, 1f);
	}


	void Update () {
	
	}
	public void beginDrag(GameObject obj)
	{
		Hand.HideHand ();
		curObj = obj;
		pos = curObj.transform.position;
	}
	public void onDrag()
	{
		curObj.getMousePosition ();
		if (curObj.name == "Spray") {
			float d = curObj.getDistance (wood);
			Loader.SetActive (true);
			if (d < 3f) {
				scaleVal=Wood1.getAlpha (); 
				// Each drag event raises Wood1's alpha by 0.001, so going from 0 to 1 takes about
				// a thousand events. The bar shows the alpha read before the increase.
				Wood1.setAlpha (Wood1.getAlpha () + 0.001f);
				AllParticles [0].Emit (3);
				Bar.transform.localScale = new Vector3 (scaleVal, 1f, 1f);
			}
			if (Wood1.getAlpha () == 1) {
				Loader.SetActive (false);
				curObj.SetActive (false);
				NextBtn.SetActive (true);

			}
		}
		}
	public void EndDrag()
	{
		float d = curObj.getDistance (wood);
		if (d < 5f) {
			if (!Firstpart) {
				// Steps 1 and 9 are drilling tools and play the particle sound, while the others
				// count as drawing.
				if (Startint == 1 || Startint == 9) {
					SettingsManager.Instance.PlayParticleSnd(5);
					print ("drilling");
				} else {
					SettingsManager.Instance.DropSnd();
					print ("drawing");
				}
				Animstart ();
			} else if (!Secondpart) {
				SettingsManager.Instance.DropSnd();
				print ("drawing2");
				SecondpartAnim ();
			}
			else if(!thirdpart)
			{
				SettingsManager.Instance.PlayParticleSnd(5);
				print ("Drilling-2");
				thirdpartAnim ();
			}
		}
		// Particles stop on every release, so spray emission only happens while dragging.
		AllParticles [0].Stop ();
		curObj.transform.position = pos;
	}
	void Animstart(){
		if (Startint == 1) {
			line [0].SetActive (false);
			line [2].SetActive (true);
		}
		line [Startint].SetActive (true);
		curObj.SetActive (false);
			Animations [Startint].SetActive (true);
			Invoke ("AnimateTool", AnimTime [Startint]);
	}
	void AnimateTool(){
		SettingsManager.Instance.StopSounds();
		Animations [Startint].SetActive (false);
		Startint++;
		if (Startint < 2) {
			nextTool ();
		} else {
			// After tools 0 and 1, index 2 is skipped and the wood is made clickable. The next
			// tool then shows from WoodClk.
			Startint = 3;
			Arrow.SetPositionAndVisible (wood, true);
			wood.EnableDrag (true);
	
		}
	}
	public void  WoodClk(){
		Arrow.SetActive (false);
		wood.SetSprite (woodsprs [click], 100, true);
		wood.EnableDrag (false);
		Firstpart = true;
		nextTool ();
		}
	void SecondpartAnim(){
		line [Startint].SetActive (true);
		curObj.SetActive (false);
		Animations [Startint].SetActive (true);
		// Steps 4 to 8 also show an outer line, so their total delay is twice AnimTime[Startint]
		// before AnimateTool2.
		if (Startint == 4 || Startint == 5 || Startint == 6 || Startint == 7 || Startint == 8) {
			Invoke ("outerLineAnim", AnimTime [Startint]);
		} else {
			Invoke ("AnimateTool2", AnimTime [Startint]);
		}
		
	}
	void AnimateTool2(){
		Animations [Startint].SetActive (false);
		Startint++;
		// Reaching 10 ends the drawing phase, so the next accepted drop goes to thirdpartAnim.
		if (Startint == 10) {
			Secondpart = true;
		} 
		nextTool ();
	}
	void outerLineAnim(){
		outerline [Startint].SetActive (true);
		Invoke ("AnimateTool2", AnimTime [Startint]);

	}
	void thirdpartAnim(){
		curObj.SetActive (false);
		Animations [Startint].SetActive (true);
		Invoke ("Drillparts", DrillTime [val]);
	}
	void Drillparts(){
		// Before 11, each call at val 1 or more hides two line animations and jumps val by two.
		// val goes 0, 1, 3, 5, 7, 9, 11, then 12, 13, 14, 15, where the phase ends.
		if (val < 11) {
			if (val >= 1) {
				lineAnims [val].SetActive (false);
				val++;
			
				lineAnims [val].SetActive (false);
			} else {
				lineAnims [val].SetActive (false);
				drilAnim [val].SetActive (true);
			}
		
		}
		val++;

		if (val < 15) {
			print (val);
			Invoke ("Drillparts", DrillTime [val]);
			// Runs alongside Drillparts on its own timings from drilAnim1, revealing one drill
			// mark per call for the first eight calls.
			Invoke ("Drillparts1", drilAnim1 [val]);
		} else {
			SettingsManager.Instance.StopSounds();
			Animations[Startint].SetActive (false);
			Startint++;
			thirdpart = true;
			nextTool ();
		}

	}
	void Drillparts1(){
		if (cnt < 8) {
			
			drilAnim [cnt].SetActive (true);

		}
		cnt++;
	}
}
