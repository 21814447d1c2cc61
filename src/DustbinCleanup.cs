/*
 * Runs a drag-and-drop cleanup level in which child items are dragged onto bin objects. Start
 * gathers the scene pieces (items, end objects, bins, move points, lid) from the hierarchy.
 * startSetup then tags each item with a step and an index in its name. InitDragFunction enables
 * dragging and shows the tutorial hint. The drag callbacks beginDragItems, onDragItems and
 * EndDragItems parse that name to decide which bin accepts the item and which end object to
 * reveal. checkDragItemEnd fires onCompleteDrag once every item is placed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

public class DustbinCleanup : MonoBehaviour
{
    public GameObject DragObjectParent;
    public GameObject DragEndObjectParent;

    public GameObject[] DragObjects; 
    public GameObject[] DragHit;
    public GameObject[] DragEndObjects;

    public GameObject[] dustbinMovePoses;
    public GameObject curObj;
    public GameObject HandArrow; // TutorialMode 플레이가능상황을 위한 Hand Arrow 표시
    public GameObject runObj;
    public GameObject DustinAngleObj;
    public GameObject CleanpopUps;

    public GameObject dragPopup;
    public GameObject OuterParent;
    public GameObject InnerParent;
    public GameObject DustbinLid;
    /// <summary>
    /// Static, so it holds the last revealed end object across every instance of this class.
    /// </summary>
    public static GameObject curEndObj;
    public Text dragCountText;

    public string LevelName;

    /// <summary>
    /// Item counts per step, as numeric strings, for example {"2","3"}; an empty array is replaced
    /// with one entry holding the total item count.
    /// </summary>
    public string[] ItemSeparator;

    public ParticleSystem StarParticle;

    public bool CustomEndMode;
    // Public Bool Variables
    public bool DragOnStart = true;
    public bool EndObjectVisible = true;
    public bool hideEndObjects = true;
    public bool TutorialMode = true;
    public bool isStartMove;
    public bool isEndMove;
    public bool isLastHide;
    public bool CanLidAnimMode; // 쓰레기통 뚜껑 움직임 유무
    public bool DustBinMode = true;

    // Public int Variables
   public int[] tempArr;
    public int[] tempArr2;
    public int TotalDragItems; // 드래그 전체수
    public int CompletedItems; // 드래그 완성수
    public int RemainingItems; // 드래그 남은 수
    public int curStep; // 스탭 분리시 현재 스탭
    public int prevStep; // 스탭 분리시 이전 스탭
    public int handStartObj;
    //Private int Variables
    private int freezeCount = 1;

    private int curFreezeCount;
    private int curDragID;
    private int CurEndID;

    public UnityEvent onCompleteDrag;

    public bool isFreeze;
    public bool isFreezeMode;
    public bool isFirst;

    //Private Vector3 Variables
    private Vector3 DustbinStartPos;
    /// <summary>
    /// Where the dragged item started, so EndDragItems can put it back.
    /// </summary>
    private Vector3 Pos;

    // Use this for initialization
    void Start()
    {
        // Setup must finish before the popup checks, because preSetMethods also runs startSetup
        // and may start dragging.
        preSetMethods();

        print("BOOLEAN_______________>"+ CommonManager.isCleanPopUp[0]);

        // Each isCleanPopUp slot is tied to one level name; slots 0 to 2 are read, so the shared
        // array needs at least three entries.
        if(CommonManager.isCleanPopUp[0] && LevelName =="CleanStart")
        {
             CleanpopUps.SetActive(true);
        }

        if(CommonManager.isCleanPopUp[1] && LevelName == "ArtRoomCleanup")
        {
             CleanpopUps.SetActive(true);
        }

        if(CommonManager.isCleanPopUp[2] && LevelName =="ClassRoom1")
        {
             CleanpopUps.SetActive(true);
        }
    }

    /// <summary>
    /// Builds every array from the hierarchy instead of the inspector, so child order under each
    /// parent sets the item and end-object indexes.
    /// </summary>
    void preSetMethods()
    {
        // The result of Length() is used as the child count for GetChild, so it must not exceed
        // the parent's children.
        DragObjects = new GameObject[DragObjectParent.Length()];

        for (int i = 0; i < DragObjectParent.Length(); i++)
        {
            DragObjects[i] = DragObjectParent.transform.GetChild(i).gameObject;
        }

        DragEndObjects = new GameObject[DragEndObjectParent.Length()];

        for (int i = 0; i < DragEndObjectParent.Length(); i++)
        {
            DragEndObjects[i] = DragEndObjectParent.transform.GetChild(i).gameObject;
        }

        // Counting the "Dustbin" children first sizes DragHit exactly; the second pass fills it in
        // child order.
        int binCount = 0;

        for (int i = 0; i < transform.childCount; i++)
        {
            string childName = transform.GetChild(i).gameObject.name;
            if (childName == "Dustbin")
            {
                binCount++;
            }
        }
        DragHit = new GameObject[binCount];
        // Slot 0 is the outside position and slot 1 is the inside one; a missing child leaves its
        // slot null.
        dustbinMovePoses = new GameObject[2];
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            string childName = transform.GetChild(i).gameObject.name;
            if (childName == "Dustbin")
            {
                DragHit[n] = transform.GetChild(i).gameObject;
                n++;
            }
            if (childName == "DustBinOutPos")
            {
                dustbinMovePoses[0] = transform.GetChild(i).gameObject;
            }
            if (childName == "DustBinInPos")
            {
                dustbinMovePoses[1] = transform.GetChild(i).gameObject;
            }
        }

        // Only the first bin is searched for a lid, and if several children are named "Lid", the
        // last one wins.
        for (int i = 0; i < DragHit[0].Length(); i++)
        {
            string childName = DragHit[0].transform.GetChild(i).gameObject.name;
            if (childName == "Lid")
            {
                DustbinLid = DragHit[0].transform.GetChild(i).gameObject;
            }
        }
        // With no separators, the whole set becomes a single step 0, so every item belongs to the
        // first bin.
        if (ItemSeparator.Length <= 0)
        {
            ItemSeparator = new string[1];
            ItemSeparator[0] = DragObjects.Length.ToString();
        }
        startSetup();
    }

    /// <summary>
    /// Gives each item a CanvasGroup, then turns dragging off until InitDragFunction, so nothing
    /// can be dragged before that call.
    /// </summary>
    void startSetup()
    {
        for (int i = 0; i < DragObjects.Length; i++)
        {
            checkCanvasGroup(DragObjects[i]);
            DragObjects[i].EnableDrag(false);
        }


        if (hideEndObjects)
        {
            for (int i = 0; i < DragEndObjects.Length; i++) DragEndObjects[i].SetActive(false);
        }

        tempArr = new int[ItemSeparator.Length];

        for (int i = 0; i < tempArr.Length; i++)
        {
            tempArr[i] = int.Parse(ItemSeparator[i].ToString());
        }


        // Names each item "DragObjects-step-index". With separators {"2","3"}, five items, curStep
        // and prevStep at 0, items 0 and 1 fall under 2+0 and become step 0. Item 2 fails that
        // test, so curStep becomes 1. Items 3 and 4 then see prevStep 2 and pass 3 < 5 and 4 < 5,
        // so items 2 to 4 are step 1.
        for (int i = 0; i < DragObjects.Length; i++)
        {
            if (curStep - 1 >= 0)
            {
                prevStep = 0;
                for (int j = 0; j < curStep; j++)
                {
                    prevStep += tempArr[j];
                }
            }

            if (i < (tempArr[curStep] + prevStep))
            {
                DragObjects[i].name = "DragObjects" + "-" + curStep + "-" + i;
            }
            else
            {
                // Only advances one step per item, so every step count must be at least 1 for the
                // names to line up with ItemSeparator.
                curStep++;
                DragObjects[i].name = "DragObjects" + "-" + curStep + "-" + i;
            }
        }

        for (int i = 0; i < DragHit.Length; i++)
        {
            // A bin's name becomes its index, which EndDragItems compares with an item's step to
            // accept a drop.
            DragHit[i].name = i.ToString();
        }

        if (DragOnStart)
        {
            InitDragFunction();
        }

    }

    /// <summary>
    /// The counters go up on every call, so calling it more than once inflates TotalDragItems and
    /// RemainingItems.
    /// </summary>
    public void InitDragFunction()
    {
        for (int i = 0; i < DragObjects.Length; i++)
        {
            DragObjects[i].EnableDrag(true);
            TotalDragItems++;
            RemainingItems++;
        }

        if (isStartMove)
        {
            // The bin slides from the outside point to the inside point over one second, then
            // calls tempFun on this object, so the tutorial hint waits for the bin to arrive.
            DragHit[0].moveTo(dustbinMovePoses[0], dustbinMovePoses[1], 1f, gameObject, "tempFun");
        }
        else if (TutorialMode)
        {
            if (HandArrow != null)
            {
                if (iTween.Count(HandArrow) > 0) iTween.Stop(HandArrow);
                // handStartObj indexes both the items and the bins, so it must be valid in both
                // arrays.
                HandArrow.arrowhandAnim(DragObjects[handStartObj], DragHit[handStartObj], 1);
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

        if (dragCountText != null)
        {
            // Shows progress as completed over total, for example "0 / 5" at the start.
            dragCountText.text = CompletedItems + " / " + DragObjects.Length;
        }
    }

    /// <summary>
    /// Completion callback for the bin move; it repeats the tutorial branch of InitDragFunction.
    /// </summary>
    void tempFun()
    {
         if (TutorialMode)
        {
            if (HandArrow != null)
            {
                if (iTween.Count(HandArrow) > 0) iTween.Stop(HandArrow);
                HandArrow.arrowhandAnim(DragObjects[handStartObj], DragHit[handStartObj], 1);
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

    public void beginDragItems(GameObject obj)
    {
        if (!isFreeze)
        {
            if (TutorialMode && HandArrow != null) { HandArrow.HideHand(); }
            if (DragObjects.Length > 0)
            {
                curObj = obj;
                // The name set in startSetup splits into {"DragObjects", step, index}; the step
                // selects the accepting bin, and the index selects the end object to reveal.
                string[] s = obj.name.Split('-');
                curDragID = int.Parse(s[1]);
                CurEndID = int.Parse(s[2]);
                Pos = curObj.GetPosition();
                if (OuterParent != null)
                {
                    // Moving the item under OuterParent while dragging lets it render outside its
                    // usual container; EndDragItems moves it back.
                    curObj.transform.SetParent(OuterParent.transform);
                }
            }
            else
            {
                ErrorThrow("Drag Object Not Set");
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
                if (CanLidAnimMode)
                {
                    // Opens the lid to -40 on Z while the item is within 3 units of the first bin,
                    // and closes it otherwise, on every drag update.
                    var dist = curObj.getDistance(DragHit[0]);
                    print(dist);
                    if (dist < 3f)
                    {
                        DustbinLid.RotateToZ(DustbinLid, -40, 1);
                    }
                    else
                    {
                        DustbinLid.RotateToZ(DustbinLid, 0, 1);
                    }
                }
            }
        }
    }

    public void EndDragItems()
    {
        if (!isFreeze)
        {
            if (DragHit.Length > 0)
            {
                for (int i = 0; i < DragHit.Length; i++)
                {
                    float dist = curObj.getDistance(DragHit[i]);

                    // A drop counts only if it is within 3 units of a bin whose index equals the
                    // item's step, so step-1 items go to the second "Dustbin" child.
                    if (dist < 3f && curDragID == int.Parse(DragHit[i].name))
                    {
                        if (CanLidAnimMode)
                        {
                            DustbinLid.RotateToZ(DustbinLid, 0, 1);
                        }
                        if (StarParticle != null)
                        {
                            StarParticle.gameObject.SetPosition(curObj);
                            StarParticle.Play();
                        }
                        else
                        {
                            ErrorThrow("Star Particle Not Set");
                        }
                        // Hiding the item removes it from play; it is still returned to its start
                        // position further down.
                        curObj.SetActive(false);

                        if (isFreezeMode)
                        {
                            curFreezeCount++;
                            if (curFreezeCount >= freezeCount)
                            {
                                curFreezeCount = 0;
                                // This class only sets isFreeze; it stays on until something else
                                // clears it, and until then all drag callbacks are ignored.
                                isFreeze = true;
                            }
                        }

                        if (dragPopup != null)
                        {
                            dragPopup.SetActive(false);
                        }
                        if (EndObjectVisible)
                        {
                            if (DragEndObjects.Length > CurEndID)
                            {
                                DragEndObjects[CurEndID].SetActive(true);
                                curEndObj = DragEndObjects[CurEndID];
                            }
                            else
                            {
                                ErrorThrow("Drag End Item Not Set");
                            }

                            if (CustomEndMode)
                            {
                                // Only the "Fridge" level tints the revealed object to opaque
                                // white in custom end mode.
                                if (LevelName == "Fridge") curEndObj.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                            }
                        }

                        CompletedItems++;
                        if (dragCountText != null)
                        {
                            dragCountText.text = CompletedItems + " / " + DragObjects.Length;
                        }
                        RemainingItems--;
                        SettingsManager.Instance.RevealSnd();
                        // The loop stops at the first matching bin, so one drop is counted at most
                        // once.
                        break;
                    }
                }
                // Runs after every drop, matched or not, and acts only when the completed count
                // reaches the item total.
                checkDragItemEnd();
            }
            else
            {
                ErrorThrow("Drag Hit Object Not Set");
            }

            if (DragObjects.Length > 0)
            {
                // Every drop, accepted or not, returns the item to InnerParent and its starting
                // position.
                if (InnerParent != null)
                {
                    curObj.transform.SetParent(InnerParent.transform);
                }
                curObj.SetPosition(Pos);
            }
        }
    }


    void checkDragItemEnd()
    {
        if (DragObjects.Length > 0)
        {
            if (CompletedItems >= DragObjects.Length)
            {
                ErrorThrow("DRAG AND DROP FINISHED");
                if (isEndMove)
                {
                    DragHit[0].moveTo(dustbinMovePoses[1], dustbinMovePoses[0], 1f);
                }
                // Persistent count covers only inspector-assigned listeners, so listeners added
                // only in code never trigger the finish steps.
                if (onCompleteDrag.GetPersistentEventCount() > 0)
                {
                    // Drag is turned off on this object itself, and it is hidden before
                    // onCompleteDrag runs if isLastHide is set.
                    gameObject.EnableDrag(false);
                    if (isLastHide)
                    {
                        gameObject.SetActive(false);
                    }
                    onCompleteDrag.Invoke();
                }

            }
        }
    }


    /// <summary>
    /// Adds a CanvasGroup only when one is missing, so calling it twice never stacks components.
    /// </summary>
    void checkCanvasGroup(GameObject obj)
    {
        if (obj.GetComponent<CanvasGroup>() == null)
        {
            obj.AddComponent<CanvasGroup>();
        }

    }



    void ErrorThrow(string str)
    {
        Debug.Log(str);
    }

}
