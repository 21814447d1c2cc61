/*
 * Runs a sorting-style drag-and-drop round in which each object in DragObjects must be dropped
 * within distance 2 of the DragHit target for its group, with group sizes taken from
 * ItemSeparator. Start renames every drag object and hit target so that the names carry the group
 * and slot ids, and beginDragItems reads those ids back from the dragged object's name.
 * EndDragItems tests the drop, reveals the matching end object, counts it and returns the dragged
 * object to its start. When every object is placed, checkDragItemEnd sets shared CommonManager
 * flags, starts the table-arrow sequence handled by TableBack2Pos and raises onCompleteDrag;
 * several branches depend on exact levelName strings.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class DragAndDropManager : MonoBehaviour
{
    private SettingsManager settingMngr;
    public GameObject[] DragObjects;
    public GameObject[] DragHit;
    public GameObject[] DragEndObjects;
    public GameObject[] Clips;
    public GameObject[] TableArrws;
    public GameObject[] tableBtns;
    public GameObject[] tables;
    public GameObject[] tableInPos;
    public GameObject[] TableOutPos;
    public GameObject curObj, HandArrow, wallShadow, runObj, dragPopup, ItemsTray, Countdisp, Board;
    public GameObject StartPos, endPos;
    /// <summary>
    /// Static, so it is shared by all instances; it holds the end object revealed by the most
    /// recent correct drop.
    /// </summary>
    public static GameObject curEndObj;
    /// <summary>
    /// Each entry must parse as an int giving the number of consecutive DragObjects in one group,
    /// and Start reads one entry per DragHit target.
    /// </summary>
    public string[] ItemSeparator;
    public ParticleSystem StarParticle;
    public bool CustomEndMode, DelayInvoke;
    public int[] tempArr;
    public int[] tempArr2;
    /// <summary>
    /// curStep is also advanced by Start while grouping, so after Start it holds the last group id
    /// reached.
    /// </summary>
    public int TotalDragItems, CompletedItems, RemainingItems, curStep, prevStep, handStartObj, tablecount;
    private int curFreezeCount;
    public bool DragOnStart = true, EndObjectVisible = true, hideEndObjects = true, TutorialMode = true;
    /// <summary>
    /// Counts down once per revealed end object and is shown in countText, except on the "level",
    /// "glass" and "music" levels.
    /// </summary>
    public int tempCount = 10;
    public UnityEvent onCompleteDrag;
    public UnityEvent onComplete2Drag;
    public string levelName,PopUpLevelName;
    /// <summary>
    /// With freezeCount at 1, freeze mode stops input after every correct drop; in this class
    /// isFreeze is only ever set to true.
    /// </summary>
    private int freezeCount = 1;
    private int curDragID;
    private int CurEndID;
    public Text countText;
    public bool isFreeze, isFreezeMode, isFirst;
    /// <summary>
    /// World position of the dragged object at drag start, restored after every drop attempt.
    /// </summary>
    private Vector3 Pos;
    public Transform OuterParent;
    private Transform tempParent;
    private int ChildIndex;
    void Start()
    {
        if (levelName == "ClassRoomArrangement")
        {
                ItemsTray.moveTo(StartPos, endPos, 1f);
            
        }
        if (levelName == "level")
        {
            DragObjects.EnableDrag(false);
            Board.moveTo(StartPos, endPos, 1f,gameObject,"temphand1");
        }

        // Shows the hand hint at once for the music level, but only while its clean-popup flag at
        // index 3 is still unset.
        if (levelName == "music" && !CommonManager.isCleanPopUp[3])
        {
            print("11111111111111111111111111111");
            HandArrow.arrowhandAnim(DragObjects[0], DragHit[0], 1f);
        }
        // Every drag object gets a CanvasGroup and starts undraggable; InitDragFunction turns
        // dragging back on.
        for (int i = 0; i < DragObjects.Length; i++)
        {
            checkCanvasGroup(DragObjects[i]);
            DragObjects[i].EnableDrag(false);
        }
        if (hideEndObjects)
        {
            for (int i = 0; i < DragEndObjects.Length; i++)
            {
                DragEndObjects[i].SetActive(false);
            }
        }
        // tempArr[g] is the size of group g, counted in DragObjects order.
        tempArr = new int[DragHit.Length];
        for (int i = 0; i < tempArr.Length; i++)
        {
            tempArr[i] = int.Parse(ItemSeparator[i]);
        }
        // Assigns group ids by walking DragObjects against cumulative group sizes. With
        // ItemSeparator {"2","3"}, indices 0 and 1 fall below 2 and become DragObjects-0-0 and
        // DragObjects-0-1. Index 2 fails 2 < 2, so curStep becomes 1 and the object is named
        // DragObjects-1-2. For index 3, prevStep is 2 and 3 < 3+2, giving DragObjects-1-3, and
        // index 4 likewise becomes DragObjects-1-4.
        for (int i = 0; i < DragObjects.Length; i++)
        {
            if (curStep - 1 >= 0) 
            {
                prevStep = 0;
                for (int e = 0; e < curStep; e++)
                {
                    prevStep += tempArr[e];
                }
            }
            // The else branch advances curStep by only one, so each group needs at least one
            // object.
            if (i < tempArr[curStep] + prevStep)
            {
                DragObjects[i].name = "DragObjects-" + curStep + "-" + i;
            }
            else
            {
                curStep += 1;
                DragObjects[i].name = "DragObjects-" + curStep + "-" + i;
            }
        }
        // Hit targets are named by their index so EndDragItems can compare a target's name with
        // the group id parsed from the dragged object's name.
        for (int i = 0; i < DragHit.Length; i++)
        {
            DragHit[i].name = i.ToString();
        }
        if (DragOnStart)
        {
            InitDragFunction();
        }
        
    }
    void temphand()
    {
        print("Dragggg");
    }
    /// <summary>
    /// Named as a string in the Board move started in Start for the "level" level. It marks
    /// clean-popup flag 2, lets all drag objects move, and points the hand from endPos to the
    /// hinted target.
    /// </summary>
    void temphand1()
    {
        CommonManager.isCleanPopUp[2] = true;
        DragObjects.EnableDrag(true);
        HandArrow.arrowhandAnim(endPos, DragHit[handStartObj], 1f);
    }
    /// <summary>
    /// Enables dragging and adds one to TotalDragItems and RemainingItems per drag object, on top
    /// of whatever those fields already hold.
    /// </summary>
    void InitDragFunction()
    {
        for (int i = 0; i < DragObjects.Length; i++)
        {
            DragObjects[i].EnableDrag(true);
            TotalDragItems += 1;
            RemainingItems += 1;
        }
        if (TutorialMode)
        {
            if (HandArrow != null)
            {
                if (levelName == "ClassRoomArrangement")
                {
                    // Invoke calls methods by name, so renaming tempFunt, HandShow or
                    // DelayInvokeSet breaks these calls without a compile error.
                    Invoke("tempFunt",1f);
                }
                else if (levelName != "level" && levelName != "music" && levelName != "glass")
                {
                    print("222222222222222222");
                    HandArrow.arrowhandAnim(DragObjects[handStartObj], DragHit[handStartObj], 1f);
                }
                if(levelName == "glass")
                {
                    Invoke("HandShow", 2f);
                }
            }
            else
            {
                ErrorThrow("Hand Pointer Missing");
            }
            if (dragPopup != null)
            {
                dragPopup.SetActive(true);
            }
        }
    }
    void HandShow()
    {
        HandArrow.arrowhandAnim(DragObjects[handStartObj], DragHit[handStartObj], 1f);
    }
    void tempFunt()
    {
        HandArrow.arrowhandAnim(DragObjects[handStartObj], DragHit[handStartObj], 1f);
    }
    /// <summary>
    /// Called when a drag starts. The object's name must follow the DragObjects-group-index pattern
    /// from Start, since parts 1 and 2 of the name are parsed as ints.
    /// </summary>
    public void beginDragItems(GameObject obj)
    {
        if (!isFreeze)
        {
            if (TutorialMode)
            {
                if (HandArrow != null)
                {
                    HandArrow.HideHand();
                }
            }

            if (DragObjects.Length > 0)
            {
                curObj = obj;
                string[] tempStr = obj.name.Split('-');
                // curDragID is the group id and must equal a target's index; CurEndID is the
                // object's own index, used for DragEndObjects and Clips.
                curDragID = int.Parse(tempStr[1]);
                CurEndID = int.Parse(tempStr[2]);
                Pos = curObj.GetPosition();
            }
            else
            {
                ErrorThrow("Drag Object Not Set");
            }
            // Remembers the parent and sibling slot so EndDragItems can put the object back
            // exactly where it was in the hierarchy.
            if (OuterParent != null)
            {
                tempParent = curObj.transform.parent;
                ChildIndex = curObj.transform.GetSiblingIndex();
                curObj.transform.SetParent(OuterParent);
            }
        }
    }

    public void onDragItems()
    {
        if (!isFreeze)
        {
            if (DragObjects.Length > 0)
            {
                curObj.getMousePosition();
            }
        }
    }

    /// <summary>
    /// Called when a drag ends. It checks every hit target in order and accepts the first one
    /// closer than 2 units whose index equals the dragged object's group.
    /// </summary>
    public void EndDragItems()
    {
        if (!isFreeze)
        {
            if (DragHit.Length > 0)
            {
                for (int i = 0; i < DragHit.Length; i++)
                {
                    float distance = curObj.getDistance(DragHit[i]);

                    if (distance < 2 && curDragID == int.Parse(DragHit[i].name))
                    {
                        if (StarParticle != null)
                        {
                            SettingsManager.Instance.RevealSnd();
                            StarParticle.gameObject.SetPosition(curObj);
                            StarParticle.Play();
                        }
                        else
                        {
                            ErrorThrow("Star Particle Not Set");
                        }
                        // The placed object is hidden, but it is still restored to its start
                        // position and parent further down.
                        curObj.SetActive(false);
                        if (isFreezeMode)
                        {
                            curFreezeCount += 1;
                            if (curFreezeCount >= freezeCount)
                            {
                                curFreezeCount = 0;
                                isFreeze = true;
                            }
                        }
                        if (dragPopup != null)
                        {
                            dragPopup.SetActive(false);
                        }
                        if (EndObjectVisible)
                        {
                            
                            // Needs one end object per drag object, indexed by the object's
                            // overall position in DragObjects.
                            if (DragEndObjects.Length > CurEndID)
                            {
                                DragEndObjects[CurEndID].SetActive(true);
                                tempCount -= 1;
                                
                                if(levelName != "level" && levelName != "glass" && levelName != "music") {
                                    countText.text = tempCount.ToString();
                                }
                                
                                curEndObj = DragEndObjects[CurEndID];
                            }
                            else
                            {
                                ErrorThrow("Drag End Item Not Set");
                            }

                            if (CustomEndMode)
                            {
                                // CustomEndMode also needs Clips indexed like DragEndObjects, and
                                // the hand hint toward the revealed end object plays only on the
                                // first such drop.
                                curEndObj.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                                Clips[CurEndID].SetActive(true);
                                if (!isFirst)
                                {
                                    isFirst = true;
                                    HandArrow.arrowhandAnim(runObj, curEndObj, 1.5f);
                                }
                                
                            }
                        }
                        CompletedItems += 1;
                        RemainingItems -= 1;
                        // Stops at the first matching target, so one drop is never counted twice.
                        break;
                    }
                }
                // Runs on every drop attempt, whether or not it matched.
                checkDragItemEnd();
            }
            else
            {
                ErrorThrow("Drag Hit Object Not Set");
            }
            if (DragObjects.Length > 0)
            {
                curObj.SetPosition(Pos);
            }
            if (OuterParent != null)
            {
                curObj.transform.SetParent(tempParent);
                curObj.transform.SetSiblingIndex(ChildIndex);
            }
        }
    }

    /// <summary>
    /// Finishes the round once CompletedItems reaches the number of drag objects.
    /// </summary>
    void checkDragItemEnd()
    {
        if (DragObjects.Length > 0)
        {
            if (CompletedItems >= DragObjects.Length)
            {
                // This is only a log message, because ErrorThrow does not throw.
                ErrorThrow("DRAG AND DROP FINISHED");
                // Records which clean popup is done in the shared CommonManager flags, sends the
                // tray back, and leaves only the first table button draggable, which starts the
                // order TableBack2Pos follows.
                if (levelName == "ClassRoomArrangement")
                {
                    if(PopUpLevelName=="Class")
                    {
                        CommonManager.isCleanPopUp[0] = true;
                    }
                    if (PopUpLevelName == "Art")
                    {
                        CommonManager.isCleanPopUp[1] = true;
                    }
                    if(PopUpLevelName=="MusicClean")
                    {
                        print("CLEAN OVERRRRRRRRRRRRR");
                        CommonManager.isCleanPopUp[3] = true;
                    }
                    ItemsTray.moveTo(ItemsTray, StartPos, 1f);
                    TableArrws[0].SetActive(true);
                    if (TableArrws[0].activeSelf)
                    {
                        for (int i = 0; i < tableBtns.Length; i++)
                        {
                            tableBtns[i].EnableDrag(false);
                        }
                        tableBtns[0].EnableDrag(true);
                    }
                }
                if (levelName == "temp" || levelName=="level")
                {
                    TableArrws[0].SetActive(true);
                    if (TableArrws[0].activeSelf)
                    {
                        for (int i = 0; i < tableBtns.Length; i++)
                        {
                            tableBtns[i].EnableDrag(false);
                        }
                        tableBtns[0].EnableDrag(true);
                    }
                }
                // Only persistent listeners set in the Inspector are counted, so listeners added
                // solely through AddListener would not be invoked here.
                if (onCompleteDrag.GetPersistentEventCount() > 0)
                {
                    onCompleteDrag.Invoke();
                }
            }
        }
    }

    /// <summary>
    /// Handles table a by hiding its arrow, moving it from its out position to its in position and
    /// locking its button. For a below 3 it then passes the arrow and button on to table a+1, so
    /// TableArrws and tableBtns need at least four entries.
    /// </summary>
    public void TableBack2Pos(int a)
    {
        TableArrws[a].SetActive(false);
        tables[a].moveTo(TableOutPos[a],tableInPos[a],1f);
        tableBtns[a].EnableDrag(false);
        if (a < 3)
        {
            TableArrws[a+1].SetActive(true);
            tableBtns[a + 1].EnableDrag(true);
        }
        // tablecount counts calls, not distinct tables. The fourth call raises onComplete2Drag,
        // either at once or after 1 s when DelayInvoke is set, and later calls do nothing more.
        tablecount++;
        if(tablecount <= 4)
        {
            if (tablecount == 4)
            {
                if (!DelayInvoke)
                {
                    print("11111111111111111");
                    onComplete2Drag.Invoke();
                }
                else
                {
                    print("222222222222222");
                    Invoke("DelayInvokeSet",1f);
                }
            }
        }

    }
    void DelayInvokeSet()
    {
        onComplete2Drag.Invoke();
    }
    /// <summary>
    /// Adds a CanvasGroup only when none exists, so repeated calls never stack components.
    /// </summary>
    void checkCanvasGroup(GameObject obj)
    {
        if (obj.GetComponent<CanvasGroup>() == null)
        {
            obj.AddComponent<CanvasGroup>();
        }
    }

    /// <summary>
    /// Logs through Debug.Log only, so callers keep running after it.
    /// </summary>
    void ErrorThrow(string str)
    {
        Debug.Log(str);
    }
}
