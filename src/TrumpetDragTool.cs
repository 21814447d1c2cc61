/*
 * Handles dragging parts onto a trumpet, revealing the model whose index matches each part's name.
 * With isDefaultStart set, Start hides the models and calls moveTo from movepos[0] to movepos[1],
 * naming SelectTool to show a hand hint.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class TrumpetDragTool : MonoBehaviour
{
    public GameObject[] movepos, Model, ModelSprs;
    public bool isDefaultStart;
    public GameObject curobj, Hand, Box, Trumpet, OuterParent;

    private Vector3 pos;
    private int val, childIndex;
    public UnityEvent onComplete;
    public Transform tempParent;
    private int curId = 1;

    // Initalize variables
    void Start()
    {
        if (isDefaultStart)
        {
            Model.Active(false);
            gameObject.moveTo(movepos[0], movepos[1], 1f, gameObject, nameof(SelectTool));
        }
        if(ModelSprs.Length>0) ModelSprs.Active(false);
    }

    void SelectTool()
    {
        Hand.arrowhandAnim(Box, Model[0]);
    }

    public void BeginDrag(GameObject obj)
    {
        Hand.HideHand();
        curobj = obj;
        pos = curobj.transform.position;
        // Part names must parse as integers within Model's range, or int.Parse throws.
        val = int.Parse(curobj.name.ToString());
        childIndex = curobj.transform.GetSiblingIndex();
        tempParent = curobj.transform.parent;
        // The part is re-parented under OuterParent during the drag; EndDrag restores its parent
        // and sibling index.
        curobj.transform.SetParent(OuterParent.transform);
    }

    //Called while dragging
    public void onDrag()
    {
        curobj.getMousePosition();
    }

    //Called while dragging ended
    public void EndDrag()
    {
        float getDist = curobj.getDistance(Trumpet);
        if (getDist < 3)
        {
                curobj.SetActive(false);
                curId++;
                Model[val].PlayRewardParticle();
                Model[val].SetActive(true);

            // curId starts at 1, so with four models onComplete fires after the third hit.
            if (curId == Model.Length) onComplete.Invoke();
        }
        curobj.transform.position = pos;
        curobj.transform.SetParent(tempParent);
        curobj.transform.SetSiblingIndex(childIndex);
    }

    public void moveout()
    {
        gameObject.moveTo(movepos[1], movepos[0], 1f);
    }
}
