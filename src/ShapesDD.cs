/*
 * Runs a shape-matching drag activity: the frame slides in, then a panel pops up with a hand hint.
 * Each piece dropped close enough to its matching empty outline reveals that outline. TempCount
 * tracks matches, and the finish buttons appear at exactly 17.
 */
using UnityEngine;

public class ShapesDD : MonoBehaviour {
	public GameObject Frame;
	public GameObject WindowsPanel;
	public GameObject Hand;
	public GameObject GuidePos1;
	public GameObject GuidePos2;
	public GameObject StartPos;
	public GameObject EndPos;

	public GameObject dnebtn, morebtn,HAd;

	public GameObject[] DragObjects;
	public GameObject[] DragEndObects;
	GameObject CurObj;
	public int CurDragId;
	public float HitValue;
	int TempCount;
	Vector3 Pos;
	// Use this for initialization
	void Start () 
	{
		for (int i = 0; i < DragEndObects.Length; i++) 
		{
			DragEndObects [i].SetActive (false);
		}
		Hand.SetActive (false);
		dnebtn.SetActive (false);
		morebtn.SetActive (false);
		WindowsPanel.SetActive (false);
		InitalStart ();
	}

	void InitalStart()
	{
		Frame.moveTo (StartPos, EndPos, 1f);
		// Panelpopup is delayed by the same one second the frame takes to slide in.
		Invoke ("Panelpopup", 1f);
	}
	void Panelpopup()
	{
		WindowsPanel.SetActive (true);
		WindowsPanel.popUp (0f, 1f, 1f);
		Hand.SetActive (true);
		// DragObjects needs at least seven entries for this hint.
		Hand.arrowhandAnim (DragObjects [6], GuidePos1, 1f);
	}
	void LevelFinished(){
		// The test is for equality, so the finish runs on exactly the 17th successful drop.
		if(TempCount==17){
			print ("working");
			WindowsPanel.popUp (1f, 0f, 1f);
			Frame.moveTo (Frame, StartPos, 1f);
			dnebtn.SetActive (true);
			morebtn.SetActive (true);
			if(HAd!=null)
				HAd.SetActive (true);
		}
	}

	public void DoneButton(){
	}
	public void MoreButton(){
	}

	public void BeginDrag(GameObject obj){
		Hand.SetActive (false);
		CurObj = obj;
		// Piece names are '-'-separated: the second part is the piece's index in DragObjects and
		// the third is its target id. For example, "x-4-2" is DragObjects[4], which matches the
		// outline named "2".
		CurDragId=int.Parse (CurObj.name.Split (new char[] { '-' }) [1]);
		Pos = CurObj.transform.position;
	}
	public void OnDrag(){
		// A z of 100 places the piece 100 units in front of the main camera.
		CurObj.transform.position=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,100f));
	}
	public void EndDrag(){
		for (int j = 0; j < DragObjects.Length; j++) 
		{
			// The loop runs over DragObjects.Length but indexes DragEndObects, so DragEndObects
			// needs at least as many entries. An inactive outline is one not yet filled.
			float dist = Vector3.Distance (DragObjects[CurDragId].transform.position, DragEndObects [j].transform.position);
			int a=int.Parse (DragObjects [CurDragId].name.Split (new char[] { '-' }) [2]);
			int b=int.Parse (DragEndObects [j].name);
			if (dist < HitValue && a==b &&!DragEndObects [j].activeSelf) 
			{
				DragEndObects [j].SetActive (true);
				CurObj.SetActive (false);
				SettingsManager.Instance.DropSnd ();
				TempCount++;
				LevelFinished ();
				break;
			}
		}
		// The piece always returns to its start; after a match it has already been hidden.
		CurObj.transform.position = Pos;
	}
}
