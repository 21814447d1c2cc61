/*
 * Opens a glass repair panel on start by popping it up and sliding the side panel from startPos to
 * EndPos. oncomplete is raised at once rather than after the slide. finished reverses this: it
 * closes the panel, slides the side panel back, swaps in the repaired bus sprite, hides the arrow
 * and fix button, and raises oncomplete2.
 */
using UnityEngine;
using UnityEngine.Events;
public class glassPopUpScript : MonoBehaviour {
	public GameObject glasspanel,fixedbtn,bus,sidePanel,arrow;
	public GameObject startPos,MidPos,EndPos;
	public Sprite busspr;
	public UnityEvent oncomplete;
	public UnityEvent oncomplete2;
	void Start () {
		InitLevel ();
	
	}
	void InitLevel(){
		glasspanel.popUp (0f, 1f, 1f);
		sidePanel.moveTo (startPos, EndPos, 1.5f);
			oncomplete.Invoke ();
	}
	public void finished(){
		arrow.SetActive (false);
		glasspanel.popUp (1f, 0f, 1f);
		bus.SetSprite (busspr, 100, true);
		// The slide back starts from the panel's current position.
		sidePanel.moveTo (sidePanel, startPos, 1.5f);
		fixedbtn.SetActive (false);
		oncomplete2.Invoke ();
	}
}
