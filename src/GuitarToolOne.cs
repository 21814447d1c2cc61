/*
 * Runs a two-step guitar tool sequence. The tool box slides in, then the player drags tool 0 and
 * then tool 1 onto the guitar. A drop within 7 units plays that step's animation, and AnimEnd
 * advances after AnimTime[curId]. curId is the shared step index that picks the tool, drag sprite,
 * animation, box and delay; after step 1 the box slides back out and NextBtn pops up.
 */
using UnityEngine;

public class GuitarToolOne : MonoBehaviour
{
	public GameObject[] Poss;

	public GameObject[] Boxs;

	public GameObject[] Tools;

	public GameObject[] Animobjs;

	public GameObject Guitar;

	public GameObject Hand;

	public GameObject CurObj;

	public GameObject Arrow;

	public GameObject ToolBox;

	public GameObject runobj;

	public GameObject NextBtn;

	public bool isDefaultStart;

	public int curId;

	public Sprite[] objsprs;

	public float[] AnimTime;

	private Vector3 pos;
	// Use this for initialization
	void Start ()
	{
		if (isDefaultStart)
		ShowTool ();
	}
	void ShowTool ()
	{
		ToolBox.moveTo (Poss [0], Poss [1], 1f,gameObject,"SelectTool");
	}
	void SelectTool ()
	{
		if (curId < 2) {
			Tools [curId].EnableDrag (true);
			Hand.arrowhandAnim (Tools [curId],Guitar,1f);			
		}
	}

	public void BeginDrag (GameObject obj)
	{
		Hand.HideHand ();
		CurObj = obj;
		// runobj follows the pointer, not the tool itself; it is placed on the tool and given the
		// sprite for the current step.
		runobj.SetPosition(CurObj);
		runobj.SetSprite(objsprs [curId], 100, true);
		pos = CurObj.transform.position;
		}
	public void BeginHammerDrag (GameObject obj)
	{
		Hand.HideHand ();
		// Rebinding runobj to the dragged object means onDrag and HammerEndDrag then move that
		// object directly.
		runobj = obj;
		pos = runobj.transform.position;
	}

	public void onDrag()
	{
		runobj.getMousePosition ();
	}
	public void endDrag()
	{
		float disBetween = runobj.getDistance(Guitar);
		// Only step 0 reacts here; a drop at step 1 through endDrag just returns runobj to pos.
		if (disBetween < 7f)
		{
			print ("Hit");
			if (curId == 0)
			{
				print("rod");
				runobj.SetActive (false);
				Animobjs[curId].SetActive(true);
				Boxs[curId].SetActive(false);
				Invoke("AnimEnd",AnimTime[curId]);
			}

		}
		// Runs on hit or miss; pos came from the tool's position, so runobj goes back to where the
		// drag began.
		runobj.transform.position = pos;
	}
	public void HammerEndDrag()
	{
		float disBetween = runobj.getDistance(Guitar);
		if (disBetween < 7f)
		{
			print ("Hammer");
			runobj.SetActive (false);
			Animobjs[curId].SetActive(true);
			Boxs[curId].SetActive(false);
			Invoke("AnimEnd",AnimTime[curId]);
		
		}
		runobj.transform.position = pos;
	}

	void AnimEnd()
	{
		// Example: when step 0 ends, curId becomes 1 and SelectTool enables Tools[1]; when step 1
		// ends, curId stays 1 and the box moves from Poss[1] back to Poss[0].
		if (curId == 1)
		{
			print ("Comee1");
			Animobjs[curId].SetActive(false);
			ToolBox.moveTo (Poss[1], Poss[0], 1f,gameObject,"NextTool");
		}else
		{
			curId++;
			SelectTool();
			print("Comee0--->"+curId);
		}
	}
	void NextTool()
	{
		NextBtn.SetActive(true);
		NextBtn.popUp (0, 1, 1);
	}
}
