/*
 * Plays a sequence of tool steps on a sheet, with curId as the current step. startTool brings the
 * sheet in, SelectTool brings in and enables Tools[curId], and DragTool shows the hand hint. A
 * drop within 3 of the sheet either steps sheet sprites through ChangeSprite or plays the step's
 * animations and calls AnimEnd after AnimTime[curId]. onComplete fires from NextHole, which is
 * reached either from EndDrag after the step's animation time or after AnimEnd's final move of the
 * sheet.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class TrumpetMake11 : MonoBehaviour
{
    public GameObject sheet, Hand, Arrow, CurObj,NextBtn,finalDneBtn, MoreBtn;
    public GameObject[] Tools, SheetsAnim, movepos, ToolsAnim, Holes;
    public bool isDefaulStart, hammerAnim;
    public int curId, SpriteVal, Lastval;
    public float[] AnimTime, HoleAnim;
    public Sprite[] DragSprs;
    public UnityEvent onComplete;
    public int HoleId = 1;
    public int HoleIdd = 1;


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
        // Only the tool named "3" uses the sprite-stepping path.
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
            // This path ends the sequence: NextHole hides the tool animation and invokes
            // onComplete, with no AnimEnd step.
            Invoke(nameof(NextHole), AnimTime[curId]);
        }
    }

    void NextHole()
    {
     
            ToolsAnim[curId].SetActive(false);
            onComplete.Invoke();
            return;
    }
    void AnimEnd()
    {
        ToolsAnim[curId].SetActive(false);
        // Steps 1 and 3 clear the sheet animations and reset the sheet sprite. From step 5 on, the
        // sheet gets DragSprs[SpriteVal] and moves out to movepos[4].
        if (curId < 5)
        {
            if (curId == 1 || curId == 3)
            {
                SheetsAnim.Active(false);
                if (curId == 1) sheet.SetSprite(DragSprs[curId]);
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
            sheet.SetSprite(DragSprs[SpriteVal]);
            sheet.moveTo(movepos[1], movepos[4], 2f, gameObject, nameof(NextHole));
        }
    }

    void ChangeSprite()
    {
        sheet.SetSprite(DragSprs[curId]);
        curId++;
        print("curId---->"+curId);
        // Shows one sprite per second from the starting curId until curId reaches SpriteVal. Then
        // the done button shows, CommonManager.musicleve is set to 3, ToolsAnim[2] is hidden and
        // the sequence resumes at step 3.
        if (curId < SpriteVal)
        {
            Invoke("ChangeSprite", 1);
        }
        else
        {
            print("elseee");
            finalDneBtn.SetActive(true);
            CommonManager.musicleve = 3;
            ToolsAnim[2].SetActive(false);
            curId = 3;
            Invoke(nameof(SelectTool), 0.5f);
        }
    }
   
}
