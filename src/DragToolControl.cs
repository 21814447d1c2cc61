/*
 * Drives one draggable tool, whose drop succeeds when its hit object (toolHit, or the tool itself)
 * lies closer than hitValue to endObj. Start can move the tool in along movePoses and then shows
 * it, either directly or through a popup. ShowTool sets isDragStart, which gates BeginDrag, onDrag
 * and EndDrag. A good drop hides the tool, shows endObj, can move the tool back and raises
 * OnComplete, while LevelName selects a timed follow-up chain that ends in onCompleteNose. A
 * missed drop restores the tool's sprite and position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class DragToolControl : MonoBehaviour
{
    //public
    public int soundIndex;
    public int dragId;
    public float hitValue, startRotateZ;
    public bool defaultStart, isLastHide, isFirstMove, isLastMove, isDrop;
    public GameObject toolHit, endObj, animator, myPopup, FinalImg, nextimg, BudsDustImg,Handbar,Drops;
    public GameObject arrow, hand, nextBtn, moreBtn, doneBtn,hAd,bg;
    public Transform dragParent;
    public Sprite dragSpr;
    public GameObject[] movePoses;
    public string LevelName;
    public UnityEvent OnComplete, onCompleteNose;
    public ParticleSystem rewP;
    public Sprite[] hammersprs;
    //private
    private int childIndex;
    private int hamId;
    private float dist;
    private bool isDragStart;
    private Vector3 Pos;
    private Sprite mySpr;
    private Transform tempParent;
    private GameObject curObj, curHitObj;
    // Start is called before the first frame update
    void Start()
    {
        curObj = gameObject;
        // World position cached once; every missed drop returns the tool here.
        Pos = curObj.transform.position;
        if (toolHit != null)
        {
            curHitObj = toolHit;
        }
        else
        {
            curHitObj = curObj;
        }
        gameObject.EnableDrag(false);
        if (defaultStart)
        {
            if (isFirstMove)
            {
                // Passes this object and the name StartTool to the move, so renaming StartTool
                // breaks that string reference.
                gameObject.moveTo(movePoses[0], movePoses[1], 1,gameObject,"StartTool");
            }
            else
            {
                StartTool();
            }
        }
    }

   

    void Update()
    {
        
    }

    /// <summary>
    /// When a popup is set, only the popup is shown and isDragStart stays false here, so the tool
    /// cannot be dragged until ShowTool runs.
    /// </summary>
    public void StartTool()
    {
        if(myPopup != null)
        {
            myPopup.SetActive(true);
        }
        else
        {
            ShowTool();
        }
    }
    void ShowTool()
    {
        gameObject.SetActive(true);
        if (defaultStart && !isFirstMove)
        {
            // Pops up from scale 0 to the current x scale; this is skipped when the tool has
            // already moved in along movePoses.
            gameObject.popUp(0, gameObject.GetScale().x, 1);
        }
        gameObject.VisibleObj(true);
        isDragStart = true;
        if (endObj != null && hand != null)
        {
            hand.arrowhandAnim(gameObject,endObj,1);
        }
    }

    public void BeginDrag()
    {
        if (isDragStart)
        {
            if (hand != null)
            {
                hand.HideHand();
            }
            // Tilts the tool to startRotateZ while it is dragged; EndDrag sets z back to 0.
            curObj.SetRotation(0, 0, startRotateZ);
            if (dragSpr != null)
            {
                // The original sprite is saved so a missed drop can restore it.
                mySpr = curObj.GetSprite();
                curObj.SetSprite(dragSpr, 100, true);
            }
            if (animator != null)
            {
                animator.EnableAnimation(true);
            }
            // The parent and sibling slot are remembered so EndDrag can put the tool back exactly.
            if (dragParent != null)
            {
                childIndex = curObj.transform.GetSiblingIndex();
                tempParent = curObj.transform.parent;
                curObj.transform.SetParent(dragParent);
            }
        }
    }

    public void onDrag()
    {
        if (isDragStart)
        {
            curObj.getMousePosition();
        }
    }

    public void EndDrag()
    {
        if (isDragStart)
        {
            // Measured from curHitObj, so a separate toolHit object, not the dragged object
            // itself, decides the hit.
            dist = curHitObj.getDistance(endObj);
            if (dist < hitValue)
            {
                print("END");
                SettingsManager.Instance.DropSnd();
                curObj.SetActive(false);
                endObj.SetActive(true);
                // CommonStep may complete at once, so OnComplete can fire before the
                // level-specific Invoke chains below.
                CommonStep();
                if(LevelName == "BudsClean")
                {
                    Invoke("BudsDust",4);
                }
                 if (LevelName == "HammerHit")
                {
                    // 1.5 s after the drop, sprchange shows hammersprs[0] and sets hamId to 1. It
                    // shows hammersprs[1] 1.5 s later, and on its third call it hides endObj and
                    // raises onCompleteNose, 4.5 s after the drop.
                    Invoke("sprchange", 1.5f);
                }
                if (LevelName == "Drops")
                {
                    Drops.GetComponent<Animator>().enabled = true;
                    // Enables the Drops animator, then AnimEnd clears both objects after 2.25 s.
                    Invoke("AnimEnd", 2.25f);
                }
                if (isDrop)
                {
                    SettingsManager.Instance.DropSnd();
                }
                else
                {
                    print("elseeee");
                    PlayReveal(endObj);
                }
            }
            else
            {
                print("ELSE");
                if (dragSpr != null)
                {
                    curObj.SetSprite(mySpr, 100, true);
                }
                curObj.transform.position = Pos;
            }
            // Runs for both a hit and a miss: it stops the animation, restores the hierarchy
            // position and clears the drag rotation.
            if (animator != null)
            {
                animator.EnableAnimation(false);
            }
            if (dragParent != null)
            {
                curObj.transform.SetParent(tempParent);
                curObj.transform.SetSiblingIndex(childIndex);
            }
            curObj.SetRotation(0, 0, 0);
        }
    }
    void PlayReveal(GameObject obj)
    {
        SettingsManager.Instance.RevealSnd();
        if (rewP != null)
        {
            rewP.gameObject.SetPosition(obj);
            rewP.Play();
        }
    }
    /// <summary>
    /// Reached 4 s after a BudsClean drop; NextTool follows 0.5 s later.
    /// </summary>
    void BudsDust()
    {
        BudsDustImg.scaleTo(0, 0, 1, 0.5f);
        Invoke("NextTool", 0.5f);
    }
    void NextTool()
    {
        endObj.SetActive(false);
        onCompleteNose.Invoke();
    }
    void CommonStep()
    {
        SettingsManager.Instance.DropSnd();
        // Locks the tool so it cannot be dragged again after a successful drop.
        curObj.EnableDrag(false);
        if (isLastMove)
        {
            // Reverses the entry move, from movePoses[1] back to movePoses[0], and names DoInvoke
            // as the method to run.
            gameObject.moveTo(movePoses[1], movePoses[0], 1,gameObject,"DoInvoke");
        }
        else
        {
            DoInvoke();
        }
    }
    void DoInvoke()
    {
        if (isLastHide)
        {
            curObj.SetActive(false);

        }
        OnComplete.Invoke();
    }
    void setSounds()
    {
       
    }
    public void LevelFinished1()
    {
        nextBtn.SetActive(true);
        if(hAd != null)
        {
            hAd.SetActive(true);
        }
        moreBtn.SetActive(true);
    }

    /// <summary>
    /// Colorfun runs after 0.5 s and scales FinalImg. One second later, abc swaps endObj for
    /// nextimg and shows the next button.
    /// </summary>
    public void finalDrag()
    {
        Invoke("Colorfun",0.5f);
    }
    void Colorfun()
    {
        FinalImg.scaleTo(0,0,1,1);
        Invoke("abc",1);
    }
    void abc()
    {
        print("Comee");
        endObj.SetActive(false);
        nextimg.SetActive(true);
        nextimg.popUp(0, 1,0.5f);
        nextBtn.SetActive(true);
    }
    void sprchange()
    {
        if (hamId < 2)
        {
            Handbar.SetSprite(hammersprs[hamId], 100, true);
            hamId += 1;
            Invoke("sprchange", 1.5f);
        }
        else
        {
            endObj.SetActive(false);
            onCompleteNose.Invoke();
        }
    }
    void AnimEnd()
    {
        endObj.SetActive(false);
        Drops.SetActive(false);
        onCompleteNose.Invoke();
    }
}
