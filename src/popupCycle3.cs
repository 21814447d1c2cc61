/*
 * Steps through dragObj in order. Each object is moved to pos, and a hand hint points it at
 * hitObj. Dropping it within 2 units shows the matching EndObj and starts the next; onComplete
 * fires after the last EndObj.
 */
using UnityEngine;
using UnityEngine.Events;

public class popupCycle3 : MonoBehaviour
{
	public GameObject hand;
	public GameObject hitObj;
	public GameObject pos;
	public GameObject curObj;

	public GameObject[] dragObj;
	public GameObject[] EndObj;

	public bool isDefaultStart;
	Vector3 startpos;

	public UnityEvent onComplete;

	int curId=0;

	// Use this for initialization
	void Start ()
	{
		if (isDefaultStart) 
		{
			StartTool ();
		}
	}

	void StartTool()
	{
		// handshow is named as a string here, so renaming it breaks the hint.
		dragObj [curId].moveTo (dragObj[curId], pos, 1f, this.gameObject, "handshow");
	}
	void handshow()
	{
		hand.arrowhandAnim (dragObj [curId], hitObj, 1f);
	}

	public void BeginDrag(GameObject obj)
	{
		hand.HideHand ();
		curObj = obj;
		startpos = curObj.transform.position;
	}

	public void OnDrag()
	{
		curObj.getMousePosition ();
	}

	public void EndDrag()
	{
		float dist = curObj.getDistance (hitObj);
		if (dist < 2f) 
		{
			curObj.SetActive (false);
			EndObj [curId].SetActive (true);
			curId++;
			if (curId == EndObj.Length) 
			{
				onComplete.Invoke ();
			}
			else
			{
				StartTool ();
			}
		}
		// Also runs after a hit, so the hidden object is put back too.
		curObj.transform.position = startpos;
	}

}
