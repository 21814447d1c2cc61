/*
 * Runs an ingredient sequence in which table items appear in sets sized by ItemSeperator, and the
 * player drags them onto Bowl one at a time in index order. Each correct drop shows the matching
 * BowlItems entry, and after that item's AnimTime, ShowNextItem asks for the next one. When a set
 * is used up, checkLevelEnd hides it and brings in the next set, pausing on a CustomEvent until
 * ProceedOncustomEvent continues. After the last set OnComplete fires; the stove, pan and plate
 * handlers then move the chosen dish onto the plate, and LevelEnd stores noodleId in
 * CommonManager. TableItems are renamed to their indices in Start, and those names map dragged
 * objects back to array slots.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class MixingManager : MonoBehaviour
{
    private SettingsManager settingMngr;
    /// <summary>
    /// Number of leading BowlItems that StartMixing fades; 5 by default.
    /// </summary>
    public int MixingToolID = 5;

    public DragControl Drags;
    /// <summary>
    /// TableItems, BowlItems, BowlItemsAnim and DragItems are indexed in parallel, so the other
    /// three need at least as many entries as TableItems. Null entries are allowed in BowlItemsAnim
    /// and DragItems.
    /// </summary>
    public GameObject[] groups, TableItems, BowlItems, BowlItemsAnim, DragItems, Arrow;
    public GameObject AD, nextBtn, doneBtn, moreBtn, MixPart, plateNoodles, AnimNoodles, BowlNoodles, PanelNoodles, btn, frypart;
    public GameObject FinalDish, plate, plateImg, BowlTop, Bowl, HandArrow, curObj, Panel;
    public ParticleSystem rewP;

    public string skipObjects, levelName;

    /// <summary>
    /// ItemSeperator holds the size of each set in order; for example {3, 2} shows items 0 to 2
    /// first, then 3 to 4. When it is empty, all TableItems form one set.
    /// </summary>
    public int[] ItemSeperator;
    /// <summary>
    /// askID is the index being asked for and curCount the next index still to be placed. startIndx
    /// and endIndx bound the current set, with endIndx exclusive.
    /// </summary>
    public int curDragID, askID, endIndx, setCount, startIndx;
    public float[] AnimTime;
    public bool isOnStart = true, isWorking, isSkipped, isCustomMode, IsButtonMode;

    /// <summary>
    /// popSpeed is the speed passed to each popUp in this class.
    /// </summary>
    private float dist, popSpeed = 1;
    private Vector3 Pos;

    public UnityEvent OnComplete;
    public UnityEvent[] CustomEvent;
    public Sprite[] NoodleSprs, FinalDishSprs;

    void Start()
    {
        CommonManager.IsCharFreeze = true;

        for (int i = 0; i < TableItems.Length; i++)
        {
            // Naming each item by its index is what lets BeginDragItems turn a dragged object back
            // into its slot number.
            TableItems[i].name = i.ToString();
            TableItems[i].SetScale(0);
            TableItems[i].EnableDrag(false);
            BowlItems[i].SetActive(false);
            if (BowlItemsAnim[i] != null)
            {
                BowlItemsAnim[i].SetActive(false);
            }
        }
    }
    public void OnStrartLevel()
    {
        // Resets all progress for a new round. isCustomMode is switched on here, so set changes
        // honour CustomEvent.
        isCustomMode = true;
        setCount = 0;
        isOnStart = true;
        isWorking = false;
        isSkipped = false;
        IsButtonMode = false;
        plate.SetActive(false);
        plateImg.SetActive(false);
        curCount = 0;
        curDragID = 0;
        askID = 0;
        endIndx = 0;
        startIndx = 0;
        moreBtn.SetActive(false);
        Drags.isStoveOn = false;
        // isOnStart was just set true, so the arrow appears whenever Arrow is assigned.
        if ((isOnStart) && (Arrow != null))
        {
            ArrowVisble();
        }
    }
    public void ArrowVisble()
    {
        btn.EnableDrag(true);
        Arrow[0].SetPositionAndVisible(btn, true);
    }

    public void InitLevel()
    {
        // Example: with ItemSeperator {3, 2} and setCount 0, endIndx becomes 3 and only items 0 to
        // 2 pop up.
        endIndx = TableItems.Length;

        if (ItemSeperator.Length > 0)
        {
            endIndx = ItemSeperator[setCount];
        }
        for (int i = 0; i < endIndx; i++)
        {
            TableItems[i].popUp(0, 1, popSpeed);
        }
        ShowNextItem();
    }
    int noodleId;
    public void PlateNoodles(GameObject obj)
    {
        // The chosen noodle's object name must parse as an index into NoodleSprs and
        // FinalDishSprs; noodleId is reused later for the bowl, pan, plate and the saved result.
        noodleId = int.Parse(obj.name);
        plateNoodles.SetSprite(NoodleSprs[noodleId], 100);
        PanelNoodles.SetActive(false);
    }

    void ShowNextItem()
    {
        isSkipped = false;
        // curCount reaching endIndx means every item of the current set has been placed.
        if (curCount < endIndx)
        {
            TableItems[curCount].EnableDrag(true);
            HandArrow.arrowhandAnim(TableItems[curCount], Bowl, 1f);
            askID = curCount;
            // skipObjects is read one character at a time, each parsed as a single-digit index.
            // For example, "25" marks items 2 and 5, whose bowl image is then not shown; a
            // non-digit character makes int.Parse throw.
            for (int i = 0; i < skipObjects.Length; i++)
            {
                if (askID == int.Parse(skipObjects[i].ToString()))
                {
                    isSkipped = true;
                }
            }
        }
        else
        {
            checkLevelEnd();
        }
    }

    public void BeginDragItems(GameObject obj)
    {
        HandArrow.HideHand();
        curDragID = int.Parse(obj.name);
        // When DragItems has an entry for this slot, that object is activated and dragged in place
        // of the table item.
        if (DragItems[curDragID] != null)
        {
            curObj = DragItems[curDragID];
            curObj.SetActive(true);
        }
        else
        {
            curObj = obj;
        }
        // For slot 1 the drag image comes from NoodleSprs[noodleId], so PlateNoodles needs to have
        // run first.
        if (curDragID == 1)
        {
            AnimNoodles.SetSprite(NoodleSprs[noodleId], 100);
        }
        curObj.transform.SetAsLastSibling();
        // Pos is saved so DropItems can return the object to this spot, hit or miss.
        Pos = curObj.GetPosition();
    }
    public void onDragItems()
    {
        curObj.getMousePosition();
    }
    public void DropItems()
    {
        dist = curObj.getDistance(Bowl);
        print(askID + "-" + curDragID);
        // A drop counts only when it is within 3 units of Bowl, the dragged slot is the one asked
        // for, and that slot is still the pending one.
        if ((dist < 3) && (askID == curDragID) && (askID == curCount))
        {
            // curCount advances before the animation delay, so a second drop of the same item
            // during the delay no longer matches curCount.
            curCount++;
            SettingsManager.Instance.DropSnd();
            curObj.EnableDrag(false);
            curObj.SetActive(false);

            DoRequiredAnim(curDragID);
        }
        // The dragged object goes back to its start point either way; after a hit it is already
        // inactive.
        curObj.SetPosition(Pos);
    }

    void DoRequiredAnim(int n)
    {
        // Skipped items show no bowl image, but their BowlItemsAnim entry and the delay still
        // apply.
        if (!isSkipped)
        {
            BowlItems[n].SetActive(true);
            if (n == 1)
            {
                BowlNoodles.SetSprite(NoodleSprs[noodleId], 100);
            }
            // Index 6 is activated without the fade.
            if (n != 6)
            {
                BowlItems[n].FadeTo(0, 1, AnimTime[n]);
            }
        }
        if (BowlItemsAnim[n] != null)
        {
            BowlItemsAnim[n].SetActive(true);
        }
        // resetTool and ShowNextItem are both scheduled after AnimTime[n]; resetTool reads
        // curDragID at the moment it runs.
        Invoke("resetTool", AnimTime[n]);
        Invoke("ShowNextItem", AnimTime[n]);
    }
    void resetTool()
    {
        // Only the listed levels and slots play the reward particle at the bowl item; other levels
        // skip it.
        if (levelName == "Buger2")
        {
            if (curDragID == 1 || curDragID == 2 || curDragID == 4 || curDragID == 6)
            {
                PlayReveal(BowlItems[curDragID]);
            }
        }
        else if (levelName == "Buger3")
        {
            if (curDragID == 5)
            {
                PlayReveal(BowlItems[curDragID]);
            }
        }
        else if (levelName == "Buger7")
        {
            if (curDragID == 2 || curDragID == 4 || curDragID == 6)
            {
                PlayReveal(BowlItems[curDragID]);
            }
        }
        // The bowl item stays shown and the table item is reactivated, while its BowlItemsAnim
        // entry is turned off.
        BowlItems[curDragID].SetActive(true);

        TableItems[curDragID].SetActive(true);
        if (BowlItemsAnim[curDragID] != null)
        {
            BowlItemsAnim[curDragID].SetActive(false);
        }
    }

    int curCount;
    void checkLevelEnd()
    {
        // setCount advances first, so setCount - 1 now indexes the finished set in ItemSeperator
        // and CustomEvent; CustomEvent therefore needs ItemSeperator.Length - 1 entries.
        setCount++;
        if (setCount < ItemSeperator.Length)
        {
            // A CustomEvent with persistent listeners pauses the sequence: the next set is only
            // deactivated, and the bounds stay put until ProceedOncustomEvent runs.
            if ((isCustomMode) && (CustomEvent[setCount - 1].GetPersistentEventCount() > 0))
            {
                CustomEvent[setCount - 1].Invoke();
            }

            print((endIndx - ItemSeperator[setCount - 1]) + " / " +
                (ItemSeperator[setCount - 1] + (endIndx - ItemSeperator[setCount - 1])));
            // The bounds reduce to endIndx - ItemSeperator[setCount - 1] up to endIndx, which is
            // the finished set. With {3, 2}, that hides items 0 to 2 and then prepares items 3 and
            // 4.
            for (int k = endIndx - ItemSeperator[setCount - 1]; k < (ItemSeperator[setCount - 1] + (endIndx - ItemSeperator[setCount - 1])); k++)
                {
                TableItems[k].popUp(1, 0, popSpeed);
            }

            for (int i = endIndx; i < (endIndx + ItemSeperator[setCount]); i++)
            {
                if (isCustomMode)
                {
                    TableItems[i].SetActive(false);
                    if (CustomEvent[setCount - 1].GetPersistentEventCount() <= 0)
                    {
                        TableItems[i].popUp(0, 1, popSpeed);
                    }
                   

                }
                if (!isCustomMode)
                {
                    TableItems[i].popUp(0, 1, popSpeed);
                }
            }
            
            if (!isCustomMode)
            {
                startIndx = endIndx;
                endIndx += ItemSeperator[setCount];
                ShowNextItem();
            }
            else if (CustomEvent[setCount - 1].GetPersistentEventCount() <= 0)
            {
                startIndx = endIndx;
                endIndx += ItemSeperator[setCount];
                ShowNextItem();
            }
        }
        else
        {
            // For the last set only startIndx to endIndx is hidden, for example 3 to 4 with {3,
            // 2}, before OnComplete fires.
            for (int i = startIndx; i < endIndx; i++)
            {
                TableItems[i].popUp(1, 0, popSpeed);
            }
            print("Last");
            OnComplete.Invoke();
        }
    }
    /// <summary>
    /// Continues a set that checkLevelEnd held back: pops it up, moves the bounds and asks for its
    /// first item.
    /// </summary>
    public void ProceedOncustomEvent()
    {
    
        for (int k = endIndx; k < (endIndx + ItemSeperator[setCount]); k++)
        {
            TableItems[k].popUp(0, 1, popSpeed);
        }
        startIndx = endIndx;
        endIndx += ItemSeperator[setCount];
        ShowNextItem();
    }

    public void hideObjAndShowPanel()
    {
        Panel.SetActive(true);
    }
    void StartMixing()
    {
        for (int i = 0; i < MixingToolID; i++)
        {
            // Fades the first MixingToolID bowl items over 3 seconds, then shows the mixing part.
            BowlItems[i].FadeTo(1, 0, 3);
        }
        MixPart.SetActive(true);
    }

    public void DishCooked()
    {
        print("Dish Cooked");
    }
    public void ShowFinalGroup()
    {
        doneBtn.SetActive(false);
        groups.Active(false);
        groups[1].SetActive(true);
        groups[1].SetScale(0.5f);
        // The 2-second scale receives "LevelEnd" as its follow-up name.
        groups[1].scaleTo(1, 1, 1, 2, gameObject, "LevelEnd");
    }
    public void ShowDoneBtn()
    {
        doneBtn.SetActive(true);
    }
    void PlayReveal(GameObject obj)
    {
        // The particle system is moved onto the object before it plays.
        rewP.gameObject.SetPosition(obj);
        rewP.Play();
    }

    public void ActiveBool()
    {
        IsButtonMode = true;
    }
    public void OnStoveButton()
    {
        print("Come");
        // The first press, when not in button mode, starts the item sequence after 1 second. After
        // ActiveBool has run, a press instead shows the dish chosen by noodleId and makes
        // BowlItems[6] draggable, with Arrow[1] on it.
        if ((isOnStart) && (!IsButtonMode))
        {
            Invoke("InitLevel", 1f);
        }
        else
        {
            Arrow[1].SetActive(true);
            Arrow[1].SetPositionAndVisible(BowlItems[6], true);
            BowlItems[6].EnableDrag(true);

            frypart.SetActive(false);
            FinalDish.SetSprite(FinalDishSprs[noodleId], 100);
            FinalDish.SetActive(true);
        }
    }
    public void panClose()
    {
        // Hides all bowl items and points the hand from FinalDish to the plate, which pops up
        // empty.
        BowlItems.Active(false);
        HandArrow.arrowhandAnim(FinalDish, plate, 1f);
        plateImg.SetActive(false);
        plate.popUp(0, 1, popSpeed);
    }

    public void PlayReveal1()
    {
        rewP.Play();
    }
    public void BeginDish(GameObject obj)
    {
        if (HandArrow != null)
        {
            HandArrow.SetActive(false);
        }
        curObj = obj;
        Pos = curObj.transform.position;
        // While dragged, the dish sits under Panel and is drawn last.
        curObj.transform.SetParent(Panel.transform);
        curObj.transform.SetAsLastSibling();
    }

    public void EndDragDish()
    {
        dist = curObj.getDistance(plate);
        // Uses the same 3-unit radius as DropItems; a hit puts the chosen dish sprite on plateImg
        // and ends the level.
        if (dist < 3)
        {
            SettingsManager.Instance.DropSnd();
            curObj.SetActive(false);

            plateImg.SetSprite(FinalDishSprs[noodleId], 100);
            LevelEnd();
        }
        // The dish goes under BowlTop and back to its start position on a hit or a miss.
        curObj.transform.SetParent(BowlTop.transform);
        curObj.transform.position = Pos;
    }

    public void LevelEnd()
    {
        if (AD != null)
        {
            AD.SetActive(true);
        }
        if (moreBtn != null)
        {
            moreBtn.SetActive(true);
        }
        nextBtn.SetActive(true);
        // Records the result in CommonManager: noodles made, juice cleared, and noodleId stored as
        // FinalNoodlesID.
        CommonManager.IsJuiceMade = false;
        CommonManager.IsNoodlesMade = true;
        CommonManager.FinalNoodlesID = noodleId;
    }
}
