/*
 * Runs a drag-and-drop exercise in which each object in dragObjs is dragged onto the endObjs entry
 * with the same index, and OnComplete fires once every endObjs slot has been filled. Start renames
 * the drag objects to their indices. BeginDrag, onDrag and EndDrag then read that name back as
 * curId, the shared index into the parallel arrays. Drags are ignored until ShowTool sets
 * isDragStart, so StartTool must run first, either from Start when defaultStart is set or from
 * another caller. curObj, curHitObj, Pos and the saved parent describe the single drag in
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DragToolNew : MonoBehaviour
{
    public int soundIndex, dragId;
    public float hitValue, startRotateZ;
    public bool defaultStart, isLastHide, isFirstMove, isLastMove, isRuntimeSprChange, ispopUp;
    public GameObject myPopup, outerparent;
    public ParticleSystem rewP;
    public GameObject arrow, hand, nextBtn, moreBtn, doneBtn, hAd;
    public Transform dragParent;
    public Sprite[] dragSprs;
    public GameObject[] dragObjs, dragHitObjs, endObjs, movePoses, animators, tempArr;
    public UnityEvent OnComplete;
    /// <summary>
    /// count is the number of successful drops. It is never reset, so the exercise completes at
    /// most once for each component.
    /// </summary>
    private int childIndex, curId, count;
    private float dist;
    private bool isDragStart;
    private Vector3 Pos;
    private Sprite mySpr;
    private Transform tempParent;
    private GameObject curObj, curHitObj;

    void Start()
    {
        ChangeSpr();
        // This must run before any BeginDrag. The names 0, 1, 2 given here are parsed back into
        // curId, so an object outside dragObjs makes int.Parse throw or selects the wrong slot.
        onNameChange();
        endObjs.Active(false);
        gameObject.EnableDrag(false);
        if (defaultStart)
        {
            if (isFirstMove)
            {
                gameObject.moveTo(movePoses[0], movePoses[1], 1, gameObject, "StartTool");
            }
            else
            {
                StartTool();
            }
        }
    }
    void onNameChange()
    {
        for (int i = 0; i < dragObjs.Length; i++)
        {
            dragObjs[i].name = i.ToString();
        }
    }

    private void ChangeSpr()
    {
        if (isRuntimeSprChange)
        {
        }
    }

    void Update()
    {

    }

    public void StartTool()
    {
        // With a popup assigned, only the popup is shown. ShowTool, the only place isDragStart
        // becomes true, is not reached from here.
        if (myPopup != null)
        {
            myPopup.SetActive(true);
        }
        else
        {
            ShowTool();
        }
    }
    private void ShowTool()
    {
        gameObject.SetActive(true);
        if (ispopUp)
        {
            if (isFirstMove == false)
            {
                gameObject.popUp(0, gameObject.GetScale().x, 1);
            }
        }
        gameObject.VisibleObj(true);
        isDragStart = true;
        // The hint needs hand, a non-null endObjs[0] and at least one dragObjs entry, since it
        // runs from dragObjs[0] to endObjs[0].
        if (endObjs.Length > 0)
        {
            if (endObjs[0] != null)
            {
                if (hand != null)
                {
                    hand.arrowhandAnim(dragObjs[0], endObjs[0], 1);
                }
            }
        }
    }
    public void BeginDrag(GameObject obj)
    {
        if (isDragStart)
        {
            if (hand != null)
            {
                hand.HideHand();
            }
            curObj = obj;
            // curId indexes endObjs and tempArr without checks, so both must be at least as long
            // as dragObjs. dragHitObjs, dragSprs and animators may be empty or hold nulls, and
            // those steps are then skipped or fall back to curObj.
            curId = int.Parse(obj.name);
            Pos = curObj.transform.position;
            curObj.transform.SetParent(outerparent.transform);
            if (dragHitObjs.Length > 0)
            {
                if (dragHitObjs[curId] != null)
                {
                    curHitObj = dragHitObjs[curId];
                }
                else
                {
                    curHitObj = curObj;
                }
            }
            else
            {
                curHitObj = curObj;
            }

            curObj.SetRotation(0, 0, startRotateZ);

            if (dragSprs.Length > 0)
            {
                if (dragSprs[curId] != null)
                {
                    mySpr = curObj.GetSprite();
                    curObj.SetSprite(dragSprs[curId], 100, true);
                }
            }
            if (animators.Length > 0)
            {
                if (animators[curId] != null)
                {
                    animators[curId].EnableAnimation(true);
                }
            }
            if (dragParent != null)
            {
                // These are read after the move to outerparent above. EndDrag therefore returns
                // the object to outerparent, at the index it had there.
                childIndex = curObj.transform.GetSiblingIndex();
                tempParent = curObj.transform.parent;
                curObj.transform.SetParent(dragParent);
            }
            endObjs[curId].SetActive(true);
            // The target is shown with 0.5 less alpha during the drag, and EndDrag adds the 0.5
            // back on both outcomes: for example, 1 becomes 0.5 and then 1 again.
            endObjs[curId].setAlpha(endObjs[curId].getAlpha() - 0.5f);

            curObj.transform.SetAsLastSibling();
            SetLowAlpha();

        }

    }
    void SetLowAlpha()
    {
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
            dist = curHitObj.getDistance(endObjs[curId]);
            // The comparison is strict: with hitValue 1.5, a distance of 1.2 places the object but
            // exactly 1.5 does not.
            if (dist < hitValue)
            {
                curObj.SetActive(false);
                tempArr[curId].SetActive(false);
                endObjs[curId].SetActive(true);
                endObjs[curId].setAlpha(endObjs[curId].getAlpha() + 0.5f);
                // CommonStep runs before PlayReveal, so on the final drop without isLastMove,
                // OnComplete is invoked before the particles start.
                CommonStep();
                PlayReveal(endObjs[curId]);
            }
            else
            {
                curObj.transform.position = Pos;
                // On a miss, the sprite saved in BeginDrag is restored and the target is hidden
                // again.
                if (dragSprs.Length > 0)
                {
                    if (dragSprs[curId] != null)
                    {
                        curObj.SetSprite(mySpr, 100, true);
                    }
                }
                endObjs[curId].SetActive(false);
                endObjs[curId].setAlpha(endObjs[curId].getAlpha() + 0.5f);
            }
            if (animators.Length > 0)
            {
                if (animators[curId] != null)
                {
                    animators[curId].EnableAnimation(false);
                }
            }
            // This runs for hits and misses alike. A placed object was deactivated above, so only
            // its endObjs entry shows the result.
            curObj.transform.position = Pos;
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
        if (rewP != null)
        {
            rewP.gameObject.SetPosition(obj);
            rewP.Play();
        }
    }

    void CommonStep()
    {
        count++;
        // With 3 endObjs, the third successful drop completes the exercise, whatever the length of
        // dragObjs.
        if (count >= endObjs.Length)
        {
            if (isLastHide)
            {
                gameObject.SetActive(false);
            }
            if (isLastMove)
            {
                // movePoses needs two entries whenever isFirstMove or isLastMove is set.
                gameObject.moveTo(movePoses[1], movePoses[0], 1, gameObject, "DoInvoke");
            }
            else
            {
                DoInvoke();
            }
        }
    }
    void DoInvoke()
    {
        OnComplete.Invoke();
    }


    void setSounds()
    {

    }

    public void LevelFinished1()
    {
        // nextBtn and moreBtn must be assigned; hAd is optional.
        nextBtn.SetActive(true);
        if (hAd != null)
        {
            hAd.SetActive(true);
        }
        moreBtn.SetActive(true);

    }
}
