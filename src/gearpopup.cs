/*
 * Checks dragged pieces against drop targets. In "Gear" mode each piece must land near
 * endObj[val], where val comes from the piece's name. In any other mode it must land near shade,
 * which reveals endObj[val - 1]. count tracks placed pieces, and the Done button appears once
 * count equals endObj.Length. In Gear mode the shade and targets are also hidden and gearobj is
 * shown.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class gearpopup : MonoBehaviour {
	public GameObject[] endObj;
	public GameObject[] DragObj;
	public GameObject curobj;
	private Vector3 pos;
	public GameObject shade;
	public GameObject Donebtn;
	public GameObject Hand,gearobj;
	public string levelname;
	int val;
	int count;
	public float hitValue;
	void Start () 
	{
		Hand.arrowhandAnim (DragObj [0], shade, 1f);

	}
	public void BeginDrag(GameObject obj)
	{
		Hand.HideHand ();
		curobj = obj;
		pos = curobj.transform.position;
		// The dragged object's name must parse as an integer, and it picks the matching target.
		val = int.Parse (curobj.name);
	}
	public void onDrag()
	{
		curobj.getMousePosition ();
	}
	public void EndDrag()
	{
		if (levelname == "Gear") {
			float d1 = curobj.getDistance (endObj [val]);
			if (d1 < hitValue) {
				// A placed piece is hidden, so it cannot be dropped again to raise count twice.
				curobj.SetActive (false);
				count++;
				endObj [val].SetActive (true);
				if (count == endObj.Length) {
					if(levelname=="Gear"){
						shade.SetActive(false);
						endObj.Active (false);
						gearobj.SetActive(true);
					}
					Donebtn.SetActive (true);
				}
			}
		} else {
			float d1 = curobj.getDistance (shade);
			if (d1 < hitValue) {
				curobj.SetActive (false);
				count++;
				// Outside Gear mode names count from 1, so piece "1" reveals endObj[0].
				endObj [val - 1].SetActive (true);
				if (count == endObj.Length) {
					if(levelname=="Gear"){
						shade.SetActive(false);
						endObj.Active (false);
						gearobj.SetActive(true);
					}
					Donebtn.SetActive (true);
				}
			}

		}
		curobj.transform.position = pos;
	}

}
