/*
 * Runs a drag-and-drop sequence in which each piece in dragObjs is dragged onto the endObjs entry
 * at the same index. Start hides the pieces, renames them, then calls initLevel, which shows the
 * current piece (partsId), optionally after a move, and goes through StartTool to ShowTool to
 * allow dragging. BeginDrag, onDrag and EndDrag are called in that order for one piece and share
 * curObj, curId, Pos and mySpr. Each successful drop counts toward the total; once every target is
 * filled, OnComplete fires, optionally after a return move.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragToolSetup2 : MonoBehaviour
{
    public int soundIndex;
    public int dragId;
    public float hitValue, startRotateZ;

    public bool defaultStart, isLastHide, isFirstMove, isLastMove, isRuntimeSprChange, ispopUp;
    public GameObject myPopup, outerparent;
    public ParticleSystem rewP;
    public GameObject arrow, hand, nextBtn, moreBtn, doneBtn, hAd, panel;
    public Transform dragParent;
    public Sprite[] dragSprs;

    public GameObject[] dragObjs, dragHitObjs, endObjs, movePoses, animators, tempArr;

    public UnityEngine.Events.UnityEvent OnComplete;

    int childIndex, curId, count, partsId;
    float dist;
    bool isDragStart;
    Vector3 Pos;
    Sprite mySpr;
    Transform tempParent;
    GameObject curObj, curHitObj;
    void Start()
    {
        dragObjs.Active(false);
        ChangeSpr();
        onNameChange();
        endObjs.Active(false);
        gameObject.EnableDrag(false);
        initLevel();
    }

    void initLevel()
    {
        // When defaultStart is false nothing is started here, so StartTool has to be called from
        // outside.
        if (defaultStart)
        {
            if (isFirstMove)
            {
                if (panel != null)
                    panel.moveTo(movePoses[0], movePoses[1], 1f, gameObject, "StartTool");
                else
                {
                    // Without a panel, the current piece is shown and moved itself; the name
                    // StartTool goes to moveTo along with this object.
                    dragObjs[partsId].SetActive(true); dragObjs[partsId].moveTo(movePoses[0], movePoses[1], 1f, gameObject, "StartTool");
                }
            }
            else
                StartTool();
        }
    }
    void onNameChange()
    {
        for (int i = 0; i < dragObjs.Length; i++)
        {
            // BeginDrag turns the piece's name back into its index with int.Parse. Renaming a
            // piece elsewhere breaks that parse or the match with every parallel array.
            dragObjs[i].name = i.ToString();
        }
    }

    void ChangeSpr()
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
        // With a popup set, only the popup is shown and ShowTool is not called here, so
        // isDragStart stays false on this path.
        if (myPopup != null)
        {
            myPopup.SetActive(true);
        }
        else
            ShowTool();
    }
    void ShowTool()
    {
        gameObject.SetActive(true);
        // The pop-in is skipped when isFirstMove is set, since the object was already moved into
        // place.
        if (ispopUp && !isFirstMove)
            gameObject.popUp(0, gameObject.GetScale().x, 1f);
        gameObject.VisibleObj(true);
        isDragStart = true;
        dragObjs[partsId].SetActive(true);
        // Only endObjs[0] is null-checked, but the hand then points from the current piece to its
        // own target.
        if (endObjs.Length > 0 && endObjs[0] != null && hand != null)
            hand.arrowhandAnim(dragObjs[partsId], endObjs[partsId], 1f);
    }
    public void BeginDrag(GameObject obj)
    {
        if (isDragStart)
        {
            if (hand != null)
                hand.HideHand();
            curObj = obj;
            // curId indexes dragHitObjs, dragSprs, animators and endObjs, so any of these that is
            // not empty must be long enough for every piece.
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
                    curHitObj = curObj;
            }
            else
                curHitObj = curObj;
            curObj.SetRotation(0, 0, startRotateZ);
            if (dragSprs.Length > 0 && dragSprs[curId] != null)
            {
                // The original sprite is saved so a missed drop can restore it. After a hit the
                // piece is hidden instead.
                mySpr = curObj.GetSprite();
                curObj.SetSprite(dragSprs[curId]);
            }
            if (animators.Length > 0 && animators[curId] != null)
            {
                animators[curId].EnableAnimation(true);
            }
            if (dragParent != null)
            {
                // The index is read after the move to outerparent, so it is the piece's position
                // among outerparent's children.
                childIndex = curObj.transform.GetSiblingIndex();
                tempParent = curObj.transform.parent;
                curObj.transform.SetParent(dragParent);
            }
            endObjs[curId].SetActive(true);
            // The target shows at reduced alpha as a preview. Both EndDrag branches add 0.5 back,
            // so an alpha of 1 goes to 0.5 during the drag and returns to 1.
            endObjs[curId].setAlpha(endObjs[curId].getAlpha() - 0.5f);
            curObj.transform.SetAsLastSibling();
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
            // Distance is measured from the hit object, or the piece itself. With hitValue 1, a
            // distance of 0.8 counts as a drop and 1.2 snaps back.
            dist = curHitObj.getDistance(endObjs[curId]);
            if (dist < hitValue)
            {
                curObj.SetActive(false);
                // Advancing partsId makes the next initLevel show the next piece, so pieces appear
                // in array order.
                partsId++;
                endObjs[curId].SetActive(true);
                endObjs[curId].setAlpha(endObjs[curId].getAlpha() + 0.5f);
                CommonStep();
                PlayReveal(endObjs[curId]);
            }
            else
            {
                curObj.transform.position = Pos;
                if (dragSprs.Length > 0 && dragSprs[curId] != null)
                    curObj.SetSprite(mySpr);
                endObjs[curId].SetActive(false);
                endObjs[curId].setAlpha(endObjs[curId].getAlpha() + 0.5f);
            }
            if (animators.Length > 0 && animators[curId] != null)
            {
                animators[curId].EnableAnimation(false);
            }
            // Runs in both branches; after a hit the piece is already inactive, but it is back
            // home for any later reuse.
            curObj.transform.position = Pos;
            if (dragParent != null)
            {
                // Puts the piece back under outerparent at its saved sibling index.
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
        // One hit per target finishes the sequence. With 3 targets, the third hit makes count 3,
        // which is at least 3.
        if (count >= endObjs.Length)
        {
            if (isLastMove)
            {
                if (panel != null)
                    panel.moveTo(movePoses[1], movePoses[0], 1f, gameObject, "DoInvoke");
                else
                    gameObject.moveTo(movePoses[1], movePoses[0], 1f, gameObject, "DoInvoke");
            }
            else
                DoInvoke();
        }
        else
            initLevel();
    }
    void DoInvoke()
    {
        // The object is hidden before listeners run, so OnComplete handlers see it inactive.
        if (isLastHide)
            gameObject.SetActive(false);
        OnComplete.Invoke();
    }

    void setSounds()
    {
    }
    public void LevelFinished1()
    {
        // nextBtn and moreBtn must be assigned; only hAd is allowed to be null.
        nextBtn.SetActive(true);
        if (hAd != null)
            hAd.SetActive(true);
        moreBtn.SetActive(true);
    }
}
