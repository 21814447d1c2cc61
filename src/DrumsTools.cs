/*
 * Guides a sequence of tools onto a drum, swapping drum sprites as each one is dropped. curVal
 * indexes Tools, Boxs and Dots, DrumCnt indexes drumsprs, ExtraCnt indexes ExtraTools and Dragcnt
 * indexes dragSprs. Plain tools are dragged directly and checked in EnaDrag, while item drags go
 * through Runobj and FinalEndDrag. Invoke delays chain AnimEnd, DragTool, BoxCome and showtool,
 * and OnComplete fires when FinalEndDrag raises ExtraCnt to 6.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DrumsTools : MonoBehaviour {

    public GameObject[] Boxs,Poss,Tools,Dots,ExtraTools,sticks;
    public GameObject hand, Arrow,curobj,Drum,Runobj,AnimObj,DoneBtn,MoreBtn,HAd;
    public Sprite[] drumsprs,dragSprs;
    public bool AnimStart,ToolFix;
    float dist;
    int curVal=0, DrumCnt = 0, ExtraCnt = 0, Dragcnt =0;
    Vector3 pos;
    public bool isDefaultStart=false;
    public UnityEngine.Events.UnityEvent OnComplete;
    // Use this for initialization
    void Start () {
        if (isDefaultStart)
        {
            // All tools start locked; showtool unlocks only Tools[curVal].
            Tools.EnableDrag(false);
             showtool();
        }
    }

    public void finishdrums()
    {
        CommonManager.musicleve = 1;
    }
    void showtool()
    {
        Tools[curVal].EnableDrag(true);
        Tools[curVal].SetActive(true);
        // The first tool slides from Poss[2] to Poss[3] before the hand hint; later tools get the
        // hint at once.
        if (curVal == 0)
        {
            Tools[curVal].moveTo(Poss[2], Poss[3], 1, gameObject, "HandShow");
        }
        else
            hand.arrowhandAnim(Tools[curVal], Drum, 1);
    }
    void HandShow()
    {
        hand.arrowhandAnim(Tools[curVal], Drum, 1);
    }

    public void BeginDrag(GameObject obj)
    {
       
            hand.HideHand();
        

        curobj = obj;
        pos = curobj.transform.position;
    }
    public void BeginDragItem(GameObject obj)
    {
       
            hand.HideHand();
       

        curobj = obj;
        // Item drags move Runobj rather than the item, using sprite dragSprs[Dragcnt];
        // FinalEndDrag measures Runobj's distance.
        Runobj.SetPosition(curobj);
        Runobj.SetSprite(dragSprs[Dragcnt]);
        Runobj.transform.localScale = Vector3.one;
        
    }
    public void onDragItem()
    {
        Runobj.getMousePosition();
    }
    public void onDrag()
    {
        curobj.getMousePosition();
        
    }
    public void EnaDrag()
    {
        dist = curobj.getDistance(Drum);
        if (dist < 2)
        {
            // The first drop near the drum only plays Boxs and Dots for curVal; AnimEnd then sets
            // ToolFix, so later drops change the drum sprite.
            if (!AnimStart)
            {
                curobj.SetActive(false);
                AnimStart = true;
                Boxs[curVal].SetActive(true);
                Dots[curVal].SetActive(true);
                Invoke("AnimEnd", 1.58f);
            }
            if (ToolFix)
            {
                // Trace: the first ToolFix drop shows drumsprs[0] and DragTool raises DrumCnt to
                // 1, so the drum is clicked twice through drumclk, up to DrumCnt 3, before the
                // next tool; that tool's drop brings DrumCnt to 4.
                if (DrumCnt < 4)
                {
                    curobj.SetActive(false);
                    Dots.Active(false);
                    Drum.SetSprite(drumsprs[DrumCnt]);
                    Invoke("DragTool", 0.5f);
                }
                else
                {
                    // From DrumCnt 4 a tool drop swaps ExtraTools[0] for the next extra tool,
                    // shows the sticks and moves on to the next tool.
                    ToolFix = false;
                    ExtraCnt++;
                    curobj.SetActive(false);
                    ExtraTools[0].SetActive(false);
                    sticks.Active(true);
                    ExtraTools[ExtraCnt].SetActive(true);
                    ExtraTools[ExtraCnt].moveTo(Poss[1], Poss[0], 1);
                    curVal++;
                    Invoke("showtool", 1.5f);
                  
                    
                }

            }
        }

        curobj.transform.position = pos;

    }
    public void FinalEndDrag()
    {
        dist = Runobj.getDistance(Drum);
        if (dist < 3)
        {
            // At DrumCnt 7 a drop plays AnimObj instead, and BoxCome advances all three counters
            // 6.667 seconds later.
            if (DrumCnt != 7)
            {
                sticks.Active(false);
                Runobj.SetActive(false);
                curobj.SetActive(false);
                Drum.SetSprite(drumsprs[DrumCnt]);
                DrumCnt++;
                if (DrumCnt == 7)
                {

                    curVal++;
                    Invoke("showtool", 1.5f);
                }
                else
                {
                    Dragcnt++;
                    ExtraTools[ExtraCnt].SetActive(false);
                    ExtraCnt++;
                    // Once ExtraCnt reaches 6 the level ends through OnComplete instead of
                    // bringing in another extra tool.
                    if (ExtraCnt < 6)
                    {
                        Invoke("AnimEnd", 1.5f);
                    }
                    else
                    {
                        OnComplete.Invoke();
                    }

                }
            }
            else
            {
                curobj.SetActive(false);
                AnimObj.SetActive(true);
                Invoke("BoxCome", 6.667f);

            }
        }
        // Runobj is hidden after every item drop, near the drum or not.
        Runobj.SetActive(false);
    }
    void BoxCome()
    {
        AnimObj.SetActive(false);
        print("Dragcnt---------------------->" + Dragcnt + "ggggggggggg------->" + ExtraCnt + "curVal-------->" + curVal);
        print("DrumCnt---------------------->" + DrumCnt + "ggggggggggg------->" + ExtraCnt + "curVal-------->" + curVal);
        Drum.SetSprite(drumsprs[DrumCnt]);
        ExtraTools[ExtraCnt].SetActive(false);
        Dragcnt++;
        ExtraCnt++;
        DrumCnt ++;
        Invoke("AnimEnd", 1.5f);
    }
    void AnimEnd()
    {
        // Shows ExtraTools[ExtraCnt] sliding from Poss[1] to Poss[0] and re-enables ToolFix, since
        // the DrumCnt 4 branch turns it off.
        Boxs[curVal].SetActive(false);
         ExtraTools[ExtraCnt].SetActive(true);
         ExtraTools[ExtraCnt].moveTo(Poss[1], Poss[0], 1);
         ToolFix = true;
         curVal++;
         Invoke("showtool", 1.5f);
    }

   
    void DragTool()
    {
        DrumCnt++;
        curVal++;
        if (DrumCnt < 2)
        {
            Arrow.SetPositionAndVisible(Drum, true);
            Drum.EnableDrag(true);
        }
        else
            Invoke("showtool", 0.5f);
    }
    public void drumclk()
    {
        Drum.SetSprite(drumsprs[DrumCnt]);
        DrumCnt++;
        if (DrumCnt == 3)
        {
            Arrow.SetActive(false);
            Drum.EnableDrag(false);
            Invoke("showtool", 0.5f);
        }  
    }
    void Update () {


        



    }

    public void LevelCompleted()
    {
        DoneBtn.SetActive(true);
        MoreBtn.SetActive(true);
        // HAd is optional and is only shown when assigned.
        if (HAd != null)
            HAd.SetActive(true);
    }
}
