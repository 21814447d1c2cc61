/*
 * Runs a level in two phases: DragObjects are dropped onto DragHit targets, then CleanObjects are
 * rubbed over overlay sprites until a progress bar fills. Start hides the pieces, encodes group
 * and index ids into object names and calls InitGame when isSelfStart is set. The begin, drag and
 * end callbacks of each phase must arrive in that order, since the begin call records curObj, Pos
 * and the id the others use. Cleaning then walks cleanOrderIds through curBtn one object at a time
 * until onCompleteCleaning fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using DG.Tweening;
public class CleaningManager : MonoBehaviour
{
	public GameObject[] CleanObjects,CleanHit,DragObjects,DragHit,DragEndObjs,Arrows,CleanPopup,cleanIconBtn,drops,dust1,dirtyMud,sprayWater,floorWater,dummy;
	public GameObject loader,bar,handArrow,dragItemPopup,cleanObjPanel,StrachCard,eye,curObj,curarrow,curCleanHit,secondStick, HourStick, MinuteStick,popup;
	private int mins, secs, hours;
	
	/// <summary>
	/// One entry per DragHit, each a whole number giving how many consecutive DragObjects belong to
	/// that target's group; Start parses them into groupSizes.
	/// </summary>
	public string[] dragItemsSeperator;

	public float DragHitValue = 1f, CleanHitValue = 2f, fadeSpeed = 0.005f;
	public bool isDragObjAtStart = true,isSelfStart=true,proceedToClean=true;
	public int showerMode,soundStartIndex;
	public float dist;
  public ParticleSystem StarParticle;
	public ParticleSystem[] CleanParticle;
	public Text dragCountText;
	public string LevelName;
	public bool LockId3;
	Vector3 Pos;
	float[] time;
	 float scaleVal;
	 bool isActive;
	 
	public bool[] rub;
	public bool isEyeMode,isPopupAvailable,TestingMode,isIconClean;
	public UnityEvent onCompleteDragItem,onCompleteCleaning;
	/// <summary>
	/// Each character must be a single digit naming one CleanObjects index, so only indices 0 to 9
	/// can be ordered.
	/// </summary>
	public string cleaningOrder;
	// cleaning variables
	int curID,curItem,dragCount,curDragID,curBtn,curEndID;
	int[] groupSizes,cleanOrderIds;
	
	int curStep,prevStep;

	void Start()
	{

		for (int i = 0; i < DragObjects.Length; i++)
			{
				checkCanvasGroup(DragObjects[i]);
				DragObjects[i].EnableDrag(false);
			}

		if(cleanObjPanel != null)
		{
			cleanObjPanel.SetActive(false);
		}
		else
		{
		ErrorThrow("Cleaning Object Panel not set");
		}

		for (int i = 0; i < CleanObjects.Length; i++)
		{
			checkCanvasGroup(CleanObjects[i]);
			CleanObjects[i].EnableDrag(false);
			CleanObjects[i].SetActive(false);
		}

		for (int i = 0; i < DragEndObjs.Length; i++)
		{
			DragEndObjs[i].SetActive(false);
		}

		for (int i = 0; i < CleanPopup.Length; i++)
		{
			CleanPopup[i].SetActive(false);
		}

		//Temp Array of Dragitem seperator

		groupSizes = new int[DragHit.Length];
		for (int i = 0; i < groupSizes.Length; i++)
		{
			groupSizes[i] = int.Parse(dragItemsSeperator[i].ToString());
		}


		//Giving id to objects

		for (int i = 0; i < DragObjects.Length; i++)
		{
			// prevStep becomes the total size of the groups before curStep, so i is compared with
			// the end of the current group. Example: sizes {2,3} and five objects give
			// DragObjects-0-0 and -0-1, then at i=2 the test fails, curStep becomes 1 and objects
			// 2 to 4 are named in group 1.
			if(curStep-1>=0)
			{
				prevStep = 0;
				for (int j = 0; j < curStep; j++)
				{
					prevStep+=groupSizes[j];
				}
			}
			
			if(i<groupSizes[curStep]+prevStep)
			{
				DragObjects[i].name = "DragObjects-"+curStep+"-"+i;
			}
			else
			{
				curStep+=1;
				DragObjects[i].name = "DragObjects-"+curStep+"-"+i;
			}
		}

		for (int i = 0; i < DragHit.Length; i++)
		{
			DragHit[i].name = i.ToString();
		}

		if(isSelfStart)
		{
	
			InitGame();
		}	
	}

	void LoaderPopUp()
	{
	}

    void GetDate()
    {

        DateTime time = DateTime.Now;

        hours = time.Hour;
        mins = time.Minute;
        secs = time.Second;

        // Each second or minute is 6 degrees and each hour 30, negated to turn clockwise; at
        // 15:20:30 the hands get -180, -120 and -450, which lands on -90 because hours are 24-hour
        // values and minutes don't move the hour hand.
        int second = secs * 6;
        secondStick.SetRotation(0, 0, -second);
        int minut = mins * 6;
        MinuteStick.SetRotation(0, 0, -minut);

        int hour = (hours*30);
        HourStick.SetRotation(0, 0, -hour);
      
    }

	void InitGame()// Game start function
	{
		
		if(popup!=null)
		{
			
			popup.popUp(0, 1, 2);
		}
		if(isDragObjAtStart)
		{

			ErrorThrow("DRAG AND DROP STARTED");

			if(isPopupAvailable)
			{
				if(dragItemPopup!=null)
				{
					dragItemPopup.SetActive(true);
				}
				else
				{
					ErrorThrow("Drag Item Popup Not Set");
				}
				
			}

			if (DragObjects.Length > 0)
			{
				for (int i = 0; i < DragObjects.Length; i++)
				{
					DragObjects[i].EnableDrag(true);
				}
			}
			else
			{
				ErrorThrow("Drag Objects Not Set");
			}

			if (handArrow != null)
			{
				if (DragObjects[0] != null)
				{
					handArrow.arrowhandAnim(DragObjects[0], DragEndObjs[0], 1.5f);
				}
				else
				{
					ErrorThrow("Drag Objects Not Set");
				}
			}
			else
			{
				ErrorThrow("Arrow Hand Item Not Set");
			}
			
		}

		else
		{
			startCleaningProcess();
		}
	}

	public void beginDragItems(GameObject obj)
	{
		handArrow.HideHand();
		if(DragObjects.Length>0)
		{
			curObj = obj;
			// Names from Start read DragObjects-group-index, so part 1 is the group and part 2 the
			// object's own index, which picks its DragEndObjs entry; Pos keeps the start point for
			// the snap-back.
			string[] nameParts = obj.name.Split ('-');
			curDragID = int.Parse(nameParts[1]);
			curEndID = int.Parse(nameParts[2]);
			Pos = curObj.GetPosition();
		}
		else
		{
			ErrorThrow("Drag Object Not Set");
		}
	}

	public void onDragItems()
	{
		if (DragObjects.Length>0)
		{
			curObj.getMousePosition();
		}
	}

	public void EndDragItems()
	{
		if(DragHit.Length>0)
		{
			for (int i = 0; i < DragHit.Length; i++)
			{
				float dist = curObj.getDistance(DragHit[i]);
				print(dist);
				// A drop counts only within distance 2 of the DragHit whose name, its index,
				// equals the object's group; the break keeps only the first match.
				if (dist < 2 && curDragID == int.Parse(DragHit[i].name))
				{
					if(StarParticle!=null)
					{
						StarParticle.gameObject.SetPosition(curObj);
						StarParticle.Play();
					}
					else
					{
						ErrorThrow("Star Particle Not Set");
					}

					curObj.SetActive(false);
					if(DragEndObjs.Length>curEndID)
					{
						DragEndObjs[curEndID].SetActive(true);
					}
					else
					{
						ErrorThrow("Drag End Item Not Set");
					}

					dragCount++;
					// The total shown is DragObjects.Length, the count completion below compares
					// against.
					dragCountText.text = dragCount+"/"+DragObjects.Length;

					SettingsManager.Instance.PlayAtOnce1(1);
					break;
				}
				
			}

			checkDragItemEnd();

		}
		else
		{
			ErrorThrow("Drag Hit Object Not Set");
		}
	
		// Every release returns the object to where the drag began; after a match it is already
		// hidden, after a miss this snaps it back.
		if(DragObjects.Length>0)
		{
			curObj.SetPosition(Pos);
		}
		
	}

	void  checkDragItemEnd()
	{
		if (DragObjects.Length > 0 && dragCount >= DragObjects.Length)
		{
			if(popup!=null)
			{
				popup.popUp(1, 0, 2);
			}
			ErrorThrow("DRAG AND DROP FINISHED");

			// Invoked only when at least one listener is stored persistently, as from the
			// Inspector; listeners added only through AddListener aren't counted by
			// GetPersistentEventCount.
			if(onCompleteDragItem.GetPersistentEventCount()>0)
			onCompleteDragItem.Invoke();


			if(proceedToClean)
			{
				startCleaningProcess();
			}

		}
	}

	public void startCleaningProcess()// process of cleaning the objects
	{
		ErrorThrow("CLEANING PROCESS STARTED");

		for (int i = 0; i < cleanIconBtn.Length; i++)
		{
			checkCanvasGroup(cleanIconBtn[i]);
		}

		for (int i = 0; i < CleanObjects.Length; i++)
		{
			// Each clean object's name becomes its index so BeginClean can recover curID with
			// int.Parse.
			CleanObjects[i].name = i.ToString();
		}


		// Pass the order string to the int[]
		if(cleaningOrder.Length>0)
		{
			// Example: "201" gives ids {2,0,1}; object 2 is enabled first, then 0, then 1, and
			// checkCleaningEnd finishes once curBtn reaches 3.
			cleanOrderIds = new int[cleaningOrder.Length];
			
			for (int i = 0; i < cleaningOrder.Length; i++)
			{
				cleanOrderIds[i] = int.Parse(cleaningOrder[i].ToString());
			}
			// rub is indexed by object index, so it holds one flag per clean object.
			rub=new bool[CleanObjects.Length];

			curID = cleanOrderIds[curBtn];
		}
		
			// In icon mode only the matching button is made draggable; otherwise the object itself
			// is enabled directly. Both paths advance curBtn by one.
			if(isIconClean)
			{
				EnableBtn();
				cleanObjPanel.SetActive(true);
				for (int i = 0; i < cleanIconBtn.Length; i++)
				{
					
						cleanIconBtn[i].popUp(0, 1, 1);
					
				}
			}
			else
			{	
				EnableObj(cleanOrderIds[curBtn]);
				curBtn++;
			}
		
	}

void EnableBtn()
{	
	// All icon buttons are disabled, then only the one at the next ordered id is enabled, so
	// objects can't be picked out of order.
	int p = cleanOrderIds[curBtn];
	for (int i = 0; i < cleanIconBtn.Length; i++)
	{
		cleanIconBtn[i].EnableDrag(false);
	}
	
	cleanIconBtn[p].EnableDrag(true);
	curBtn++;
}

	public void EnableObj(int n)
	{
		print("n Values---->"+n);
		
		CleanObjects[n].SetActive(true);
			CleanObjects[n].EnableDrag(true);
		CleanObjects[n].popUp(0, 1, 0.7f);
		if(isPopupAvailable)
		{
			if(CleanPopup.Length>0)
			{
				if(CleanPopup[n]!=null)
				{
					CleanPopup[n].SetActive(true);
				}
				else
				{
					ErrorThrow("Clean Popup Not Set");
				}
			}
			else
			{
				ErrorThrow("Clean Popup Not Set");
			}
		}
		// Setting rub[n] lets onDrag act on this object; ProgressEndCheck clears it when the
		// object is done.
		rub[n] = true;
	}

	public void BeginClean(GameObject obj)
	{
		
		
		curID = int.Parse(obj.name);
		curObj = obj;
		
		Pos = curObj.transform.position;
		if(loader!=null)
		{
			loader.SetActive(true);
		}
		else
		{
			ErrorThrow("Progress Loader Not Set");
		}
		
		
		if(CleanParticle.Length >0 && CleanParticle[curID]!=null)
		{
			CleanParticle[curID].gameObject.SetActive(true);
		}

		setSounds(curID);

		if(CleanHit[curID]==null)
		{
			curCleanHit = curObj;
		}
		else
		{
			curCleanHit = CleanHit[curID];
		}

		if (LevelName == "ArtRoom" || LevelName == "classroomk" || LevelName == "classroomM")
		{
			if (curID == 3)
			{
				CommonManager.IsErase = true;
			}
		}
		
		SettingsManager.Instance.PlayParticleSnd(0);

	}

	public void onDrag()
	{
		// Each id fades its own overlay set: 0 uses dust1 while showerMode is 0, 1 sprayWater, 2
		// dirtyMud, 3 drops unless LockId3, and 6, 8 and 9 fade dummy in instead; ids 4, 5 and 7
		// have no branch.
		if (rub[curID] == true)
		{
			curObj.getMousePosition();
		
			if (curID == 0 && showerMode == 0)// For mud hand in shower
			{
				for (int i = 0; i < dust1.Length; i++)
				{
					if (dust1[i].getAlpha() > 0)
					{
						dist = curCleanHit.getDistance(dust1[i]);
						if (dist < 1.5f)
						{
							if(CleanParticle.Length >0 && CleanParticle[curID]!=null)
							{
								CleanParticle[curID].Emit(1);
							}
							

							
							// Each drag call near an overlay lowers its alpha by 0.01; the bar is
							// one minus the array's getAlpha value over its count, so 4 overlays
							// with a value of 2 give 0.5.
							dust1[i].setAlpha(dust1[i].getAlpha() - 0.01f);
							scaleVal = dust1.getAlpha() / dust1.Length;
							scaleVal = 1 - scaleVal;
							bar.transform.localScale = new Vector3(scaleVal, 1, 1);
						}

						// Runs for every still-visible overlay, even one out of reach, and tests
						// the shared scaleVal from the last update.
						ProgressEndCheck();
					}
				}
			}

			if (curID == 1)
			{
				
				for (int i = 0; i < sprayWater.Length; i++)
				{
					if (sprayWater[i].getAlpha() > 0)
					{
						float dist = curCleanHit.getDistance(sprayWater[i]);
						if (i == 1)
						{
							print(dist);
						}

						if (dist < 1.5f)
						{
							if(CleanParticle.Length >0 && CleanParticle[curID]!=null)
							{
								CleanParticle[curID].Emit(1);
							}

							sprayWater[i].setAlpha(sprayWater[i].getAlpha() - 0.01f);
							scaleVal = sprayWater.getAlpha() / sprayWater.Length;
							scaleVal = 1 - scaleVal;
							bar.transform.localScale = new Vector3(scaleVal, 1, 1);
						}

						ProgressEndCheck();
					}
				}
			}

			if (curID == 2)
			{
				
				for (int i = 0; i < dirtyMud.Length; i++)
				{
					if (dirtyMud[i].getAlpha() > 0)
					{
						dist = curCleanHit.getDistance(dirtyMud[i]);
						if (dist < 1.5f)
						{

							
							if(CleanParticle.Length >0 && CleanParticle[curID]!=null)
							{
								CleanParticle[curID].Emit(1);
							}
							dirtyMud[i].setAlpha(dirtyMud[i].getAlpha() - 0.01f);
							scaleVal = dirtyMud.getAlpha() / dirtyMud.Length;
							scaleVal = 1 - scaleVal;
							bar.transform.localScale = new Vector3(scaleVal, 1, 1);
						}

						ProgressEndCheck();
					}
				}
			}

			if (curID == 3 && !LockId3)
			{
				for (int i = 0; i < drops.Length; i++)
				{
					if (drops[i].getAlpha() > 0)
					{
						dist = curCleanHit.getDistance(drops[i]);
						if (dist < 3f)
						{
							if(CleanParticle.Length >0 && CleanParticle[curID]!=null)
							{
								CleanParticle[curID].Emit(1);
							}
							drops[i].setAlpha(drops[i].getAlpha() - 0.005f);
							scaleVal = drops.getAlpha() / drops.Length;
							scaleVal = 1 - scaleVal;
							bar.transform.localScale = new Vector3(scaleVal, 1, 1);
						}

						ProgressEndCheck();
					}
				}
			}

			if (curID == 6 || curID == 8 || curID == 9)
			{
				for (int i = 0; i < dummy.Length; i++)
				{
					if (dummy[i].getAlpha() < 1f)
					{
						dist = curCleanHit.getDistance(dummy[i]);
						if (dist < 3.5f)
						{
							// These overlays grow toward alpha 1 and the bar is the value over the
							// count without inversion, so progress rises as they appear.
							dummy[i].setAlpha(dummy[i].getAlpha() + 0.005f);
							scaleVal = dummy.getAlpha() / dummy.Length;
							bar.transform.localScale = new Vector3(scaleVal, 1, 1);
						}

						ProgressEndCheck();
					}
				}
			}
		}
	}

	/// <summary>
	/// Releasing mid-clean only stops sound, returns the object and hides its particle; rub stays
	/// set so the same object can be dragged again.
	/// </summary>
	public void EndClean()
	{
		SettingsManager.Instance.StopSounds();
	  curObj.transform.position = Pos;

		if(CleanParticle.Length >0 && CleanParticle[curID]!=null)
		{
			CleanParticle[curID].gameObject.SetActive(false);
		}
		
	}

	void ProgressEndCheck()
	{
	  // At 0.99 the object is done: rub is cleared so further drags do nothing, the bar resets to
	  // 0.01 width, the object is returned and hidden, and the next step is chosen.
	  if (scaleVal >= 0.99f)
		{
			if (curID == 0)// For mud hand in shower
			{
				dust1.Active(false);
				showerMode += 1;
			}

			if(CleanParticle.Length >0 && CleanParticle[curID]!=null)
			{
				CleanParticle[curID].gameObject.SetActive(false);
			}
			
			scaleVal = 0;
			rub[curID] = false;


			loader.SetActive(false);
			SettingsManager.Instance.StopSounds();
			bar.transform.localScale = new Vector3(0.01f, 1, 1);

			curObj.transform.position = Pos;
			curObj.SetActive(false);

			checkCleaningEnd();
		}
	}

	void checkCleaningEnd()
	{
		// curBtn counts ids already handed out, so reaching the order length means the last object
		// has just been finished.
		if(curBtn>=cleaningOrder.Length)
		{
			
			ErrorThrow("CLEANING LEVEL FINSIHED");

			if(onCompleteCleaning.GetPersistentEventCount()>0)
			onCompleteCleaning.Invoke();
		}
		else
		{
			if(isIconClean)
			{
				EnableBtn();
			}	
			else
			{
				print(cleanOrderIds[curBtn]);
				
				EnableObj(cleanOrderIds[curBtn]);
				curBtn+=1;
			}
		}
	}

	void setSounds(int n)
	{
	}

	void checkCanvasGroup(GameObject obj)
	{
		if(obj.GetComponent<CanvasGroup>()==null)
		{
			obj.AddComponent<CanvasGroup>();
		}
	}

	/// <summary>
	/// Only logs through print; nothing is thrown, so callers keep running after reporting.
	/// </summary>
	void ErrorThrow(string str)
	{
		print(str);
	}

	public void panelunvisible()
	{
		cleanObjPanel.SetActive(false);
	}
}
