/*
 * Runs a drag-and-drop assembly activity with up to ten ordered groups of target slots, followed
 * by a screwdriver step. Start sizes the per-group placed flags from the inspector arrays.
 * StartDrag names every group target "index-group" and clears its flag. BeginDragGroup, Drag and
 * EndDragGroup move a proxy object, runObj, under the pointer and, when a drop lands close enough,
 * reveal the matching target. EndCheck counts drops across all groups and fires Steps[0] once
 * every slot is filled; the screwdriver methods then play screw animations and fire Steps[1],
 * reusing the same count field.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ScrewSetup : MonoBehaviour {

	public GameObject arrow;
	public GameObject nextBtn, moreBtn,doneBtn;
	public GameObject hAd;
	public GameObject hand,runObj,screwDriver,screwDriverHit;

	/// <summary>
	/// A drop counts only when the distance from the dragged proxy (or from screwDriverHit) to a
	/// target is strictly below this value.
	/// </summary>
	public float hitValue;
	/// <summary>
	/// isDefaultStart makes Start call StartDrag itself; isOnebyone lets group g accept drops only
	/// after group g-1 is complete.
	/// </summary>
	public bool isDefaultStart,isOnebyone;
	public ParticleSystem rewP;
	public GameObject[] endObjs;
	public GameObject[] dragObjs;

	public GameObject[] screwAnimObjs;

	//For Groupwise Objects
	public GameObject[] group0EndObjs,group1EndObjs,group2EndObjs
	,group3EndObjs,group4EndObjs,group5EndObjs,group6EndObjs
	,group7EndObjs,group8EndObjs,group9EndObjs;
	/// <summary>
	/// Per-group placed flags, sized in Start to the matching groupNEndObjs array so that index i
	/// refers to the same slot in both.
	/// </summary>
	bool[] isGroup0ObjPlaced,isGroup1ObjPlaced,isGroup2ObjPlaced
	,isGroup3ObjPlaced,isGroup4ObjPlaced,isGroup5ObjPlaced,isGroup6ObjPlaced
	,isGroup7ObjPlaced,isGroup8ObjPlaced,isGroup9ObjPlaced;

	public UnityEngine.Events.UnityEvent[] Steps;
	/// <summary>
	/// curGId selects the group for the drag in progress; count totals successful drops and is also
	/// used by the screwdriver step; curI records which screw animation HideScrewAnim must hide.
	/// </summary>
	int curId,curGId,count,curI;
	bool isEating;
	float dist;
	Vector3 startPos;
	Sprite curSpr;
	GameObject curObj;
	/// <summary>
	/// Working state for the current drag: curGroupEndObjs points at the selected group array, and
	/// isCurGroupObjPlaced is a fresh copy of that group's flags taken in BeginDragGroup.
	/// </summary>
	GameObject[] curGroupEndObjs;
	bool[] isCurGroupObjPlaced;
	/// <summary>
	/// groupObjCount[g] is the number of filled slots in group g, and isGroupPlaced[g] becomes true
	/// once that count reaches the group's length; both hold ten entries, one per group.
	/// </summary>
	public int[] groupObjCount;
	public bool[] isGroupPlaced;
	void Start ()
	{
		groupObjCount=new int[10];
		isGroupPlaced=new bool[10];
		// The flag arrays are created here, and StartDrag writes into them, so StartDrag must not
		// run before Start.
		isGroup0ObjPlaced=new bool[group0EndObjs.Length];
		isGroup1ObjPlaced=new bool[group1EndObjs.Length];
		isGroup2ObjPlaced=new bool[group2EndObjs.Length];
		isGroup3ObjPlaced=new bool[group3EndObjs.Length];
		isGroup4ObjPlaced=new bool[group4EndObjs.Length];
		isGroup5ObjPlaced=new bool[group5EndObjs.Length];
		isGroup6ObjPlaced=new bool[group6EndObjs.Length];
		isGroup7ObjPlaced=new bool[group7EndObjs.Length];
		isGroup8ObjPlaced=new bool[group8EndObjs.Length];
		isGroup9ObjPlaced=new bool[group9EndObjs.Length];

		if(group0EndObjs.Length>0)
		{
			group0EndObjs.Active(false);
		}
		if(group1EndObjs.Length>0)
		{
			group1EndObjs.Active(false);
		}
		if(group2EndObjs.Length>0)
		{
			group2EndObjs.Active(false);
		}
		if(group3EndObjs.Length>0)
		{
			group3EndObjs.Active(false);
		}
		if(group4EndObjs.Length>0)
		{
			group4EndObjs.Active(false);
		}
		if(group5EndObjs.Length>0)
		{
			group5EndObjs.Active(false);
		}
		if(group6EndObjs.Length>0)
		{
			group6EndObjs.Active(false);
		}
		if(group7EndObjs.Length>0)
		{
			group7EndObjs.Active(false);
		}
		if(group8EndObjs.Length>0)
		{
			group8EndObjs.Active(false);
		}
		if(group9EndObjs.Length>0)
		{
			group9EndObjs.Active(false);
		}
		if(dragObjs.Length>0)
		{
			dragObjs.Active(false);
		}
		if(isDefaultStart)
		{
			StartDrag();
		}
	}

	void Update ()
	{
		
	}
		
	/// <summary>
	/// Points the hand hint from the first draggable to the first single target, or to the first
	/// group 0 target when there are no single targets; in either case dragObjs must not be empty.
	/// </summary>
	void DoHandAnim()
	{
		if(endObjs.Length>0)
		{
			hand.arrowhandAnim(dragObjs[0],endObjs[0],1f);
		}
		else if(group0EndObjs.Length>0)
		{
			hand.arrowhandAnim(dragObjs[0],group0EndObjs[0],1f);
		}
	}
	public void StartDrag()
	{
		gameObject.SetActive(true);
		gameObject.VisibleObj(true);
		DoHandAnim();
		for (int i = 0; i < dragObjs.Length; i++) 
		{
			dragObjs[i].VisibleObj(true);
			dragObjs [i].SetActive (true);
		}
		for (int i = 0; i < endObjs.Length; i++) 
		{
			endObjs [i].SetColor(Color.white);
		}
		for (int i = 0; i < group0EndObjs.Length; i++) 
		{
			// Slot names become "index-group"; for example, the third slot of group 2 is named
			// "2-2".
			group0EndObjs [i].name=i+"-"+0;
			group0EndObjs [i].SetColor (Color.white);
			isGroup0ObjPlaced [i] = false; 
		}
		for (int i = 0; i < group1EndObjs.Length; i++) 
		{
			group1EndObjs [i].name=i+"-"+1;
			group1EndObjs [i].SetColor (Color.white);
			isGroup1ObjPlaced [i] = false; 
		}
		for (int i = 0; i < group2EndObjs.Length; i++) 
		{
			group2EndObjs [i].name=i+"-"+2;
			group2EndObjs [i].SetColor (Color.white);
			isGroup2ObjPlaced [i] = false; 
		}
		for (int i = 0; i < group3EndObjs.Length; i++) 
		{
			group3EndObjs [i].name=i+"-"+3;
			group3EndObjs [i].SetColor (Color.white);
			isGroup3ObjPlaced [i] = false; 
		}
		for (int i = 0; i < group4EndObjs.Length; i++) 
		{
			group4EndObjs [i].name=i+"-"+4;
			group4EndObjs [i].SetColor (Color.white);
			isGroup4ObjPlaced [i] = false; 
		}
		for (int i = 0; i < group5EndObjs.Length; i++) 
		{
			group5EndObjs [i].name=i+"-"+5;
			group5EndObjs [i].SetColor (Color.white);
			isGroup5ObjPlaced [i] = false; 
		}
		for (int i = 0; i < group6EndObjs.Length; i++) 
		{
			group6EndObjs [i].name=i+"-"+6;
			group6EndObjs [i].SetColor (Color.white);
			isGroup6ObjPlaced [i] = false; 
		}
		for (int i = 0; i < group7EndObjs.Length; i++) 
		{
			group7EndObjs [i].name=i+"-"+7;
			group7EndObjs [i].SetColor (Color.white);
			isGroup7ObjPlaced [i] = false; 
		}
		for (int i = 0; i < group8EndObjs.Length; i++) 
		{
			group8EndObjs [i].name=i+"-"+8;
			group8EndObjs [i].SetColor (Color.white);
			isGroup8ObjPlaced [i] = false; 
		}
		for (int i = 0; i < group9EndObjs.Length; i++) 
		{
			group9EndObjs [i].name=i+"-"+9;
			group9EndObjs [i].SetColor (Color.white);
			isGroup9ObjPlaced [i] = false; 
		}
	}

	#region Drag Group
	public void BeginDragGroup(GameObject obj)//for items
	{
		hand.HideHand();
		curObj=obj;
		curSpr=obj.GetSprite();
		// The dragged object's own name must hold at least two '-'-separated integers: "3-2" gives
		// curId 3 and curGId 2. A non-numeric part makes int.Parse throw.
		curId=int.Parse(obj.name.Split (new char[] { '-' }) [0]);
		curGId=int.Parse(obj.name.Split (new char[] { '-' }) [1]);
		// The real object turns transparent while runObj, given its rotation, scale and sprite
		// below, is what follows the pointer.
		curObj.setAlpha(0f);

		// The flags are copied, not aliased, so EndDragGroup has to update both this copy and the
		// group's own array to keep them in step.
		if(curGId==0)
		{
			curGroupEndObjs=group0EndObjs;
			isCurGroupObjPlaced=new bool[group0EndObjs.Length];
			for (int i = 0; i < isCurGroupObjPlaced.Length; i++) 
			{
				isCurGroupObjPlaced [i] = isGroup0ObjPlaced [i]; 
			}
		}
		else if(curGId==1)
		{
			curGroupEndObjs=group1EndObjs;
			isCurGroupObjPlaced=new bool[group1EndObjs.Length];
			for (int i = 0; i < isCurGroupObjPlaced.Length; i++) 
			{
				isCurGroupObjPlaced [i] = isGroup1ObjPlaced [i]; 
			}
		}
		else if(curGId==2)
		{
			curGroupEndObjs=group2EndObjs;
			isCurGroupObjPlaced=new bool[group2EndObjs.Length];
			for (int i = 0; i < isCurGroupObjPlaced.Length; i++) 
			{
				isCurGroupObjPlaced [i] = isGroup2ObjPlaced [i]; 
			}
		}
		else if(curGId==3)
		{
			curGroupEndObjs=group3EndObjs;
			isCurGroupObjPlaced=new bool[group3EndObjs.Length];
			for (int i = 0; i < isCurGroupObjPlaced.Length; i++) 
			{
				isCurGroupObjPlaced [i] = isGroup3ObjPlaced [i]; 
			}
		}
		else if(curGId==4)
		{
			curGroupEndObjs=group4EndObjs;
			isCurGroupObjPlaced=new bool[group4EndObjs.Length];
			for (int i = 0; i < isCurGroupObjPlaced.Length; i++) 
			{
				isCurGroupObjPlaced [i] = isGroup4ObjPlaced [i]; 
			}
		}
		else if(curGId==5)
		{
			curGroupEndObjs=group5EndObjs;
			isCurGroupObjPlaced=new bool[group5EndObjs.Length];
			for (int i = 0; i < isCurGroupObjPlaced.Length; i++) 
			{
				isCurGroupObjPlaced [i] = isGroup5ObjPlaced [i]; 
			}
		}
		else if(curGId==6)
		{
			curGroupEndObjs=group6EndObjs;
			isCurGroupObjPlaced=new bool[group6EndObjs.Length];
			for (int i = 0; i < isCurGroupObjPlaced.Length; i++) 
			{
				isCurGroupObjPlaced [i] = isGroup6ObjPlaced [i]; 
			}
		}
		else if(curGId==7)
		{
			curGroupEndObjs=group7EndObjs;
			isCurGroupObjPlaced=new bool[group7EndObjs.Length];
			for (int i = 0; i < isCurGroupObjPlaced.Length; i++) 
			{
				isCurGroupObjPlaced [i] = isGroup7ObjPlaced [i]; 
			}
		}
		else if(curGId==8)
		{
			curGroupEndObjs=group8EndObjs;
			isCurGroupObjPlaced=new bool[group8EndObjs.Length];
			for (int i = 0; i < isCurGroupObjPlaced.Length; i++) 
			{
				isCurGroupObjPlaced [i] = isGroup8ObjPlaced [i]; 
			}
		}
		else if(curGId==9)
		{
			curGroupEndObjs=group9EndObjs;
			isCurGroupObjPlaced=new bool[group9EndObjs.Length];
			for (int i = 0; i < isCurGroupObjPlaced.Length; i++) 
			{
				isCurGroupObjPlaced [i] = isGroup9ObjPlaced [i]; 
			}
		}
		startPos = obj.transform.position;
		runObj.SetRotation(obj);
		runObj.SetScale(obj);
		runObj.SetSprite(curSpr,100f,true);
		runObj.SetActive(true);
	}
	/// <summary>
	/// Screwdriver drags move the real object itself through DragObj, not a proxy; its start
	/// position is saved so the EndDragDriver methods can send it back.
	/// </summary>
	public void BeginDragObj(GameObject obj)//for screw driver
	{
		hand.HideHand();
		curObj=obj;
		startPos = obj.transform.position;
	}
	/// <summary>
	/// Called on each drag event; it moves only the proxy and leaves curObj where it was.
	/// </summary>
	public void Drag()
	{
		runObj.getMousePosition ();
	}
	public void DragObj()
	{
		curObj.getMousePosition ();
	}
	public void EndDragGroup()
	{
		bool isDone=false;
		// The first slot in the group that is within hitValue and still empty takes the drop;
		// break stops one drop from filling two slots.
		for (int i = 0; i < curGroupEndObjs.Length; i++) 
		{
			dist=runObj.getDistance (curGroupEndObjs [i]);
			if(dist<hitValue && !isCurGroupObjPlaced[i])
			{
				// In one-by-one mode group 0 is always open, but a drop into group g is rejected
				// while isGroupPlaced[g-1] is false. For example, with group 0 at 2 of 3, a group
				// 1 piece returns to full alpha and nothing is counted.
				if(isOnebyone)
				{
					if((curGId-1)>=0)
					{
						if(!isGroupPlaced[curGId-1])
						{
							runObj.SetActive (false);
							curObj.setAlpha(1f);
							return;
						}
					}
				}

				print("GId "+curGId);
				curObj.SetActive (false);
				isDone = true;
				isCurGroupObjPlaced[i]=true;
				// Example: with three slots in group 1, the third success raises groupObjCount[1]
				// to 3 and sets isGroupPlaced[1], which opens group 2 in one-by-one mode.
				groupObjCount[curGId]++;
				if(curGId==0)
				{
					isGroup0ObjPlaced[i]=true;
					if(groupObjCount[0]>=group0EndObjs.Length)
					{
						isGroupPlaced[0]=true;
					}
				}
				else if(curGId==1)
				{
					isGroup1ObjPlaced[i]=true;
					if(groupObjCount[1]>=group1EndObjs.Length)
					{
						isGroupPlaced[1]=true;
					}
				}
				else if(curGId==2)
				{
					isGroup2ObjPlaced[i]=true;
					if(groupObjCount[2]>=group2EndObjs.Length)
					{
						isGroupPlaced[2]=true;
					}
				}
				else if(curGId==3)
				{
					isGroup3ObjPlaced[i]=true;
					if(groupObjCount[3]>=group3EndObjs.Length)
					{
						isGroupPlaced[3]=true;
					}
				}
				else if(curGId==4)
				{
					isGroup4ObjPlaced[i]=true;
					if(groupObjCount[4]>=group4EndObjs.Length)
					{
						isGroupPlaced[4]=true;
					}
				}
				else if(curGId==5)
				{
					isGroup5ObjPlaced[i]=true;
					if(groupObjCount[5]>=group5EndObjs.Length)
					{
						isGroupPlaced[5]=true;
					}
				}
				else if(curGId==6)
				{
					isGroup6ObjPlaced[i]=true;
					if(groupObjCount[6]>=group6EndObjs.Length)
					{
						isGroupPlaced[6]=true;
					}
				}
				else if(curGId==7)
				{
					isGroup7ObjPlaced[i]=true;
					if(groupObjCount[7]>=group7EndObjs.Length)
					{
						isGroupPlaced[7]=true;
					}
				}
				else if(curGId==8)
				{
					isGroup8ObjPlaced[i]=true;
					if(groupObjCount[8]>=group8EndObjs.Length)
					{
						isGroupPlaced[8]=true;
					}
				}
				else if(curGId==9)
				{
					isGroup9ObjPlaced[i]=true;
					if(groupObjCount[9]>=group9EndObjs.Length)
					{
						isGroupPlaced[9]=true;
					}
				}
				// The filled target is shown, and the reward particle object is moved onto it.
				curGroupEndObjs[i].SetActive (true);
				rewP.gameObject.SetPosition (curGroupEndObjs [i]);
				EndCheck ();
				break;
			}
		}
		// Only the proxy moved, so after a miss the source simply becomes visible again where it
		// started.
		if(!isDone)
		{
			curObj.setAlpha(1f);
		}
		runObj.SetActive (false);
	}

	#endregion
	/// <summary>
	/// Plays the drop sound and counts one placement against the total of single targets plus all
	/// ten groups. Example: with no single targets and groups of 3 and 2, the total is 5, so the
	/// fifth drop clears every flag and count and runs Steps[0].
	/// </summary>
	void EndCheck()
	{
		SettingsManager.Instance.DropSnd();
		count++;
		print(endObjs.Length+group0EndObjs.Length+group1EndObjs.Length+group2EndObjs.Length+group3EndObjs.Length);
		if(count>=(endObjs.Length+group0EndObjs.Length+group1EndObjs.Length+group2EndObjs.Length+group3EndObjs.Length+group4EndObjs.Length
			+group5EndObjs.Length+group6EndObjs.Length+group7EndObjs.Length+group8EndObjs.Length+group9EndObjs.Length)) 
		{
			// All placement state is cleared before Steps[0] runs, so a later round starts with
			// every group count at zero.
			count = 0;
			print("Finnn");
			isGroup0ObjPlaced.BoolControl (false);
			isGroup1ObjPlaced.BoolControl (false);
			isGroup2ObjPlaced.BoolControl (false);
			isGroup3ObjPlaced.BoolControl (false);
			isGroup4ObjPlaced.BoolControl (false);
			isGroup5ObjPlaced.BoolControl (false);
			isGroup6ObjPlaced.BoolControl (false);
			isGroup7ObjPlaced.BoolControl (false);
			isGroup8ObjPlaced.BoolControl (false);
			isGroup9ObjPlaced.BoolControl (false);
			isGroupPlaced.BoolControl (false);
			Array.Clear (groupObjCount, 0, groupObjCount.Length);
			EndLevelActivity ();
		}
	}
	void EndLevelActivity()
	{
		// Steps needs at least one entry here; the screw step also uses Steps[1].
		Steps [0].Invoke ();
	}
	#region ScrewDriver

	public void EnableScewDriver()
	{
		// group0EndObjs must be non-empty, because the screw step uses the group 0 targets as the
		// positions the driver is dropped on.
		screwDriver.popUp (0f,1f,1f);
		hand.arrowhandAnim(screwDriver,group0EndObjs[0],1f);
	}
	/// <summary>
	/// Single-item version of BeginDragGroup: curId comes from the whole name, and only when
	/// NameCheck accepts it.
	/// </summary>
	public void BeginDrag(GameObject obj)
	{
		hand.HideHand();
		curObj=obj;
		curObj.setAlpha(0f);
		curSpr=obj.GetSprite();
		if(obj.NameCheck())
		{
			curId=int.Parse(obj.name);
		}
		startPos = obj.transform.position;
		runObj.SetRotation(obj);
		runObj.SetScale(obj);
		runObj.SetSprite(curSpr,100f,true);
		runObj.SetActive(true);
	}

	public void EndDragDriver()
	{
		bool isDone=false;
		for (int i = 0; i < group0EndObjs.Length; i++) 
		{
			// The separate object screwDriverHit, not the dragged driver itself, is measured
			// against each target, so its position decides the hit.
			dist=screwDriverHit.getDistance (group0EndObjs [i]);
			if(dist<hitValue && !isGroup0ObjPlaced[i])
			{
				SettingsManager.Instance.DropSnd();
				// The driver stays hidden for the two-second animation, so no second drop can
				// happen before HideScrewAnim runs, and curI still points at the right animation.
				curObj.SetActive (false);
				isDone = true;
				isGroup0ObjPlaced [i] = true; 
				count++;
				curI=i;
				SettingsManager.Instance.PlayParticleSnd(10);
				screwAnimObjs[i].SetActive(true);
				// Invoke finds the method by its name string, so renaming HideScrewAnim would
				// break this call without a compile error.
				Invoke("HideScrewAnim",2f);
				break;
			}
		}
		// The driver goes back to its start point whether or not it hit.
		curObj.SetPosition (startPos);
	}
	/// <summary>
	/// Same flow as EndDragDriver, but for group 1; it reuses screwAnimObjs by slot index and
	/// shares count with group 0.
	/// </summary>
	public void EndDragDriver1()
	{
		bool isDone=false;
		for (int i = 0; i < group1EndObjs.Length; i++) 
		{
			dist=screwDriverHit.getDistance (group1EndObjs [i]);
			if(dist<hitValue && !isGroup1ObjPlaced[i])
			{
				SettingsManager.Instance.PlayParticleSnd(10);
				curObj.SetActive (false);
				isDone = true;
				isGroup1ObjPlaced [i] = true; 
				count++;
				curI=i;
				screwAnimObjs[i].SetActive(true);
				Invoke("HideScrewAnim1",2f);
				break;
			}
		}
		curObj.SetPosition (startPos);
	}
	void HideScrewAnim()
	{
		SettingsManager.Instance.StopSounds();
		screwAnimObjs[curI].SetActive(false);
		// Example: with four group 0 targets, the fourth finished animation resets count to 0 and
		// runs Steps[1]; each earlier one shows the driver again for the next screw.
		if(count>=group0EndObjs.Length)
		{
			count = 0;
			Steps [1].Invoke ();
		}
		else
		{
			curObj.SetActive(true);
		}
	}
	void HideScrewAnim1()
	{
		SettingsManager.Instance.StopSounds();
		screwAnimObjs[curI].SetActive(false);
		// count is shared with group 0; each finished screw step starts it again from 0.
		if(count>=group1EndObjs.Length)
		{
			count = 0;
			Steps [1].Invoke ();
		}
		else
		{
			curObj.SetActive(true);
		}
	}
	#endregion

	/// <summary>
	/// Shows the next and more buttons and plays the finish sound; hAd is optional and skipped when
	/// unassigned.
	/// </summary>
	public void LevelFinished1()
	{
		nextBtn.SetActive(true);
		SettingsManager.Instance.LevelFinishSnd();
		if (hAd != null)
			hAd.SetActive(true);
		moreBtn.SetActive(true);
	}
}
