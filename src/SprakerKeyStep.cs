/*
 * Runs a multi-stage assembly in which tool panels are shown one at a time, indexed by curId. With
 * IsDefaultStart and at least one panel, Start hides every group and calls selectTool, which pops
 * up Panelobj[curId] with a hand hint toward hitobj. The Screw handlers drag a proxy, Runobj, onto
 * Model entries; after four placements they turn IsScrew on and advance curId. The plain drag
 * handlers then play one animation per model, and ConditionCheck fires onComplete after four.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class SprakerKeyStep : MonoBehaviour
{
    public GameObject Hand, Arrow, panel, curobj, hitobj, Runobj, Screw, toolHit, CurHitobj;
    public GameObject[] Model, Panelobj, AnimObj, toolAnim, FinalScrew;
    public bool IsDefaultStart, IsScrew;
    public int curId;
    public Sprite DragSprs;
    public Sprite[] ScrewSprs;
    public float[] AnimTime;
    public bool[] AnimEnter;

    private Vector3 Pos;
    private int count, val;
    public UnityEvent onComplete;

    // Initialize variables
    void Start()
    {
        if (IsDefaultStart && Panelobj.Length > 0)
        {
            AnimObj.Active(false);
            toolAnim.Active(false);
            // One flag per model records that its animation has been started, so each model is
            // handled only once.
            AnimEnter = new bool[Model.Length];
            Panelobj.Active(false);
            Model.Active(false);
            selectTool();
        }
    }

    public void finishkeyboard()
    {
        CommonManager.musicleve = 3;
    }

    void selectTool()
    {
        if (curId == 2)
        {
            Hand.arrowhandAnim(Panelobj[curId], hitobj);
            Panelobj[curId].popUp(0, 0.5f);
        }
        else
        {
            Hand.arrowhandAnim(Panelobj[curId], hitobj);
            Panelobj[curId].popUp();
        }
    }

    public void BeginDrag(GameObject obj)
    {
        Hand.HideHand();
        curobj = obj;
        Pos = curobj.transform.position;
        // CurHitobj keeps its previous value unless a Screw is dragged and toolHit is assigned.
        // EndDrag's screw branch measures distances from it.
        if (curobj.name == "Screw" && toolHit != null)
            CurHitobj = toolHit;
    }
    public void onDrag()
    {
        curobj.getMousePosition();
    }
    public void EndDrag()
    {
        if (!IsScrew)
        {
            float getDist = curobj.getDistance(hitobj);
            // Before screw mode, each drop near hitobj reveals Model[curId] and moves on to the
            // next panel.
            if (getDist < 3)
            {
                    curobj.SetActive(false);
                    Model[curId].SetActive(true);
                    curId++;
                    selectTool();
            }
            curobj.transform.position = Pos;
        }
        else
        {
            // The loop starts at 1, so Model[0] is never an animation target.
            for (int i = 1; i < Model.Length; i++)
            {
                float getDist = CurHitobj.getDistance(Model[i]);
                if (getDist < 2 && !AnimEnter[i])
                {
                    val = i;
                    AnimEnter[i] = true;
                    curobj.SetActive(false);
                    Model[i].SetActive(false);
                    AnimObj[i].SetActive(true);
                    toolAnim[i].SetActive(true);
                    Invoke(nameof(AnimEnd), AnimTime[i]);
                    break;
                }
            }
            curobj.transform.position = Pos;
        }
    }

    void AnimEnd()
    {
        curobj.transform.position = Pos;
        curobj.SetActive(true);
        // Disabling the Animator stops it updating while the object stays active in its current
        // pose. val is the last model that was started.
        AnimObj[val].GetComponent<Animator>().enabled = false;
        toolAnim[val].SetActive(false);
        ConditionCheck();
    }

    void ConditionCheck()
    {
        int temp = 0;
        for (int i = 1; i < AnimEnter.Length; i++)
        {
            if (AnimEnter[i])
            {
                temp++;
            }
        }
        // Index 0 is skipped, so with five models all four remaining flags must be set.
        if (temp == 4)
        {
            curobj.SetActive(false);
            onComplete.Invoke();
        }
    }

    #region Screw Fixing
    public void ScrewBeginDrag(GameObject obj)
    {
        Hand.HideHand();
        curobj = obj;
        Runobj.SetPosition(curobj);
        Runobj.SetSprite(DragSprs);
    }
    public void screwOnDrag()
    {
        Runobj.getMousePosition();
    }
    public void ScrewEndDrag()
    {
        for (int i = 1; i < Model.Length; i++)
        {
            float getDist = Runobj.getDistance(Model[i]);
            if (getDist < 2 && !Model[i].activeSelf)
            {
                Runobj.SetActive(false);
                Model[i].SetActive(true);
                 count++;
                // This counter is separate from the one in ConditionCheck. With five models, it
                // reaches 4 once every model from 1 to 4 is shown.
                if (count == 4)
                {
                    IsScrew = true;
                    panel.SetActive(false);
                    Panelobj[curId].SetActive(false);
                    curId++;
                    selectTool();
                }
                break;
            }
        }
        Runobj.SetActive(false);
    }
    #endregion

    private void Update()
    {

    }
}
