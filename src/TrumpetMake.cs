/*
 * Plays a sequence of tool steps on a sheet, with curId as the current step. startTool brings the
 * sheet in, SelectTool brings in and enables Tools[curId], and DragTool shows the hand hint. A
 * drop within 3 of the sheet either runs the hammer path through ChangeSprite or plays the step's
 * animations and then calls AnimEnd. The EndDrag path reveals holes through NextHole first.
 * AnimEnd advances curId; after step 4 it swaps in the final sprite and moves the sheet out, after
 * which NextTool invokes onComplete.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class TrumpetMake : MonoBehaviour
{
    public GameObject sheet, Hand, Arrow, CurObj;
    public GameObject[] Tools, SheetsAnim, movepos, ToolsAnim, Holes;
    public bool isDefaulStart, hammerAnim;
    public int curId, SpriteVal, Lastval, FinalSpriteId, HoleId = 1, HoleIdd = 1;
    public float[] AnimTime, HoleAnim;
    public Sprite[] DragSprs;
    public UnityEvent onComplete;


    private Vector3 pos;

    // Initalize variables
    void Start()
    {
        if (isDefaulStart)
        {
            Tools.Active(false);
            ToolsAnim.Active(false);
            SheetsAnim.Active(false);
            startTool();
        }

      
    }

    void startTool()
    {
        sheet.SetSprite(DragSprs[curId]);
        sheet.moveTo(movepos[0], movepos[1], 1f, gameObject, nameof(SelectTool));
    }

    void SelectTool()
    {
        Tools[curId].SetActive(false);
        Tools[curId].EnableDrag(true);
        Tools[curId].moveTo(movepos[2], movepos[3], 1f, gameObject, nameof(DragTool));
    }

    void DragTool()
    {
        Hand.arrowhandAnim(Tools[curId], sheet);
    }

    public void AnimBeginDrag(GameObject obj)
    {
        Hand.HideHand();
        CurObj = obj;
        pos = CurObj.transform.position;
        // The tool named "3" takes the hammer path, which steps through sheet sprites instead of
        // waiting on AnimTime.
        if (CurObj.name == "3")
        {
            hammerAnim = true;
        }
        else
        {
            hammerAnim = false;
        }
    }
    public void AnimOnDrag()
    {
        CurObj.getMousePosition();
    }
    public void AnimEndDrag()
    {
        float getDist = CurObj.getDistance(sheet);
        if (getDist < 3)
        {
            CurObj.SetActive(false);
            if (hammerAnim)
            {
                ToolsAnim[curId].SetActive(true);
                Invoke("ChangeSprite", 0.5f);
            }
            else
            {
                SheetsAnim[curId].SetActive(true);
                ToolsAnim[curId].SetActive(true);
                Invoke(nameof(AnimEnd), AnimTime[curId]);
            }
        }
        CurObj.transform.position = pos;
    }
    public void EndDrag()
    {
        float getDist = CurObj.getDistance(sheet);
        if (getDist < 3)
        {
            CurObj.SetActive(false);
            ToolsAnim[curId].SetActive(true);
            SheetsAnim[curId].SetActive(true);
            
            SheetsAnim[curId].scaleTo(1,1,1,HoleAnim[HoleId]);
            Invoke("NextHole",0.5f);
            
        }
    }

    void NextHole() {
        int holeCount = Holes.Length;
        print(holeCount);
        // HoleIdd starts at 1, so Holes[0] is not revealed here. With four holes, indexes 1 to 3
        // appear half a second apart, and the fourth call schedules AnimEnd.
        if (holeCount == HoleIdd) {
            Invoke(nameof(AnimEnd), AnimTime[curId]);
            return;
        }
            Holes[HoleIdd].SetActive(true);
            Holes[HoleIdd].scaleTo(1, 1, 1, HoleAnim[HoleIdd]);
            HoleIdd++;
            Invoke("NextHole",0.5f);
    }

    void AnimEnd()
    {
        ToolsAnim[curId].SetActive(false);
        // Steps 1 and 3 also clear the sheet animations and reset the sheet sprite before moving
        // on. Step 5 and above finish the sequence.
        if (curId < 5)
        {
            if (curId == 1 || curId == 3)
            {
                SheetsAnim.Active(false);
                if(curId==1) sheet.SetSprite(DragSprs[curId]);
                if (curId == 3) sheet.SetSprite(DragSprs[Lastval]);
                curId++;
                Invoke(nameof(SelectTool), 0.5f);
            }
            else
            {
                curId++;
                Invoke(nameof(SelectTool), 0.5f);
            }
        }
        else
        {
            SheetsAnim.Active(false);
            Holes.Active(false);
            sheet.SetSprite(DragSprs[FinalSpriteId]);
            sheet.moveTo(movepos[1], movepos[4], 2f, gameObject, nameof(NextTool));
        }
    }

    void NextTool()
    {
        onComplete.Invoke();
    }

    void ChangeSprite()
    {
        sheet.SetSprite(DragSprs[curId]);
        curId++;
        print("curId---->"+curId);
        // Shows one sprite per second, starting from the current curId. For example, from 2 with
        // SpriteVal 5, sprites 2, 3 and 4 appear; then ToolsAnim[2] is hidden and curId is set to
        // 3. This means the hammer step expects curId to be 2.
        if (curId < SpriteVal)
        {
            Invoke("ChangeSprite", 1);
        }
        else
        {
            print("elseee");
            ToolsAnim[2].SetActive(false);
            curId = 3;
            Invoke(nameof(SelectTool), 0.5f);
        }
    }

    private void Update()
    {

    }
}
