/*
 * Drags a vacuum object with the mouse while CommonManager's erase flag is on, and returns it to
 * where the drag began.
 */
using UnityEngine;

public class tempvacum : MonoBehaviour {
	public GameObject vacum;
	public GameObject tempPopUp;
	public GameObject curObj;
	public int curDragId;
	Vector3 Pos;

	void Start () {
		vacum.SetActive (true);
		tempPopUp.SetActive (true);
	}

	public void BeginVacumDrag(GameObject obj){
		curObj = obj;
		// The object name needs a number after its first hyphen, and only id 0 follows the mouse.
		curDragId = int.Parse(curObj.name.Split ('-')[1]);
		Pos = curObj.transform.position;
	}

	public void VacumOnDrag(){
		if(curDragId == 0){
			curObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,100));
			CommonManager.IsErase = true;
		}
	}

	public void EndDrag(){
		curObj.transform.position = Pos;
		CommonManager.IsErase = false;
	}

}
