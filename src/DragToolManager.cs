/*
 * Runs a pick-and-place round with one draggable tool. While it is dragged, the tool's hit object
 * picks up the first active item within pickHitValue and takes on that item's sprite, rotation and
 * scale. On release, the carried item goes either to any free end item in range, or to
 * endItems[curStep] in order when released near dropPos. StartDragTool must run before any drag,
 * since it finds the SettingsManager used for sounds and records the tool's start position. After
 * endItems.Length placements the tool is hidden, can move back along movePoses, and OnComplete is
 * raised.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DragToolManager : MonoBehaviour
{
    //public
    public GameObject arrow, hand, nextBtn, moreBtn, hAd,
        loadingBar, bar, dropPos, moveObj, toolObj, toolHitObj;
    public ParticleSystem rewP;
    public Text countTxt;
    public bool isDefaultStart, isFirstMove, isLastMove, isLastHide, isIndividualEndHitMode;
    public float pickHitValue, dropHitHitValue;
    public GameObject[] items, endItems, movePoses;
    public UnityEvent OnComplete;
    //private
    private int curStep, totalCount;
    private float dist;
    private Vector3 toolstartPos;
    public bool isCatched,isFirst;
    private Vector3 pos;
    private Sprite curSpr;
    private bool[] isPlaced;
    private GameObject curObj, hitObj;
    private SettingsManager settingsMngr;
    // Start is called before the first frame update
    void Start()
    {
        
        // The counter shows progress against the number of items, while HitActivity completes
        // after endItems.Length placements.
        totalCount = items.Length;
        if (isDefaultStart)
        {
            if (isFirstMove)
            {
                moveObj.moveTo(movePoses[0], movePoses[1], 1, gameObject, "StartDragTool");
            }
            else
            {
                StartDragTool();
            }
        }
    }

    

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartDragTool()
    {
        print("pp");
        // GameObject.Find only returns active objects, so an object named SettingPanel must be
        // active at this point.
        settingsMngr = GameObject.Find("SettingPanel").GetComponent<SettingsManager>();
        toolstartPos = toolObj.transform.localPosition;
        toolObj.SetActive(true);
        toolObj.VisibleObj(true);
        hand.arrowhandAnim(toolObj, items[0], 1);
        if (isIndividualEndHitMode)
        {
            // One flag per end item, so in individual mode each end item is filled at most once.
            isPlaced = new bool[endItems.Length];
        }
        UpdateCountTxt();
    }
    void UpdateCountTxt()
    {
        if (countTxt != null)
        {
            // For example, the text reads "2/5" after two placements out of five items.
            countTxt.text = curStep + "/" + totalCount;
        }
    }
    public void ToolBeginDrag()
    {
        hand.SetActive(false);
        curObj = toolObj;
        hitObj = toolHitObj;
        // World position that a drop without a carried item returns the tool to.
        pos = curObj.transform.position;
    }
    

   public void ToolDrag()
    {
        curObj.getMousePosition();
        // Only one item is carried at a time, and the search is skipped while isCatched is set.
        if (!isCatched)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].activeSelf)
                {
                    dist = hitObj.getDistance(items[i]);
                    if (dist < pickHitValue)
                    {
                        isCatched = true;
                        if (!isFirst)
                        {
                            isFirst = true;
                            // The hand hint moves to dropPos only after the first pickup.
                            hand.arrowhandAnim(items[i], dropPos, 1);
                        }
                        curSpr = items[i].GetSprite();
                        // pos now holds the picked item's position, so a missed drop afterwards
                        // leaves the tool where that item was, not at its starting point.
                        pos = items[i].transform.position;
                        // The item stays hidden, and the hit object shows its sprite until a drop
                        // succeeds.
                        items[i].SetActive(false);
                        hitObj.SetSprite(curSpr, 100, true);
                        hitObj.SetRotation(items[i]);
                        hitObj.SetScale(items[i]);
                        hitObj.SetActive(true);
                        settingsMngr.DropSnd();
                        break;
                    }
                }
            }
        }
    }

    public void ToolEndDrag()
    {
        if (isCatched)
        {
            if (isIndividualEndHitMode)
            {
                bool isFound = false;
                for (int i = 0; i < endItems.Length; i++)
                {
                    dist = hitObj.getDistance(endItems[i]);
                    if (dist < dropHitHitValue)
                    {
                        // End items that are already filled are passed over, so a drop near two
                        // targets goes to the first free one in array order.
                        if (!isPlaced[i])
                        {

                            isFound = true;
                            isPlaced[i] = true;
                            endItems[i].SetSprite(curSpr, 100, true);
                            endItems[i].SetActive(true);
                            PlayReveal(endItems[i]);
                            HitActivity();
                            break;
                        }
                    }
                }
                // On a miss isCatched stays set, so the next release can still place the carried
                // item.
                if (!isFound)
                {
                    curObj.SetPosition(pos);
                }
            }
            else
            {
                dist = hitObj.getDistance(dropPos);
                if (dist < dropHitHitValue)
                {
                    // Shared-drop mode fills end items strictly in array order, one per successful
                    // drop.
                    endItems[curStep].SetSprite(curSpr, 100, true);
                    endItems[curStep].SetActive(true);
                    PlayReveal(endItems[curStep]);
                    HitActivity();
                }
                else
                {
                    curObj.SetPosition(pos);
                }
            }
        }
        else
        {
            curObj.SetPosition(pos);
        }
    }
    void HitActivity()
    {
        hand.SetActive(false);
        isCatched = false;
        // Resets the tool to the local position saved in StartDragTool, not to the world position
        // held in pos.
        curObj.transform.localPosition = toolstartPos;
        hitObj.SetActive(false);
        curStep += 1;
        UpdateCountTxt();
        // With three end items, the third drop makes curStep 3 and the text shows "3/" plus
        // totalCount. curStep then resets to 0 without refreshing the text.
        if (curStep >= endItems.Length)
        {
            print("Success");
            curStep = 0;
            curObj.EnableDrag(false);
            curObj.SetActive(false);
            if (isLastMove)
            {
                // Moves back from movePoses[1] to movePoses[0], naming DoInvoke as the method to
                // run afterwards.
                moveObj.moveTo(movePoses[1], movePoses[0], 1,gameObject,"DoInvoke");
            }
            else
            {
                DoInvoke();
            }
        }
    }
    void DoInvoke()
    {
        if (isLastHide)
        {
            // With isLastHide set, the whole manager object is deactivated before OnComplete is
            // raised.
            gameObject.SetActive(false);
        }
        OnComplete.Invoke();
    }
    void PlayReveal(GameObject obj)
    {
        settingsMngr.RevealSnd();
        rewP.gameObject.SetPosition(obj);
        rewP.Play();
    }
    public void DishCooked()
    {
        print("Dish Cooked");
    }
    public void LevelFinished1()
    {
        nextBtn.SetActive(true);
        // settingsMngr is set only in StartDragTool, so this call needs StartDragTool to have run
        // first.
        settingsMngr.LevelFinishSnd();
        if (hAd != null)
        {
            hAd.SetActive(true);
        }
        moreBtn.SetActive(true);
    }
}
