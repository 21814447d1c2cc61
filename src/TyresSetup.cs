/*
 * Runs a two-phase tyre step. First, each of two parts in Tyresparts is enabled and marked by
 * Arrow in turn, and ArrowClick hides the clicked part. After the second click, the popup opens
 * with a hand hint from a panel part to Tyre. Dropped parts then change the Tyre sprite; after two
 * drops, BackTyres changes and onComplete fires.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class TyresSetup : MonoBehaviour
{
    public GameObject Arrow, popup, Hand, Tyre, curobj, BackTyres;
    public GameObject[] Tyresparts, panelparts;
    public Sprite[] tyreSprs;
    public string Levelname;
    public UnityEvent onComplete;

    private int RodId, count, ValId;
    private Vector3 pos;
    void Start()
    {
        startTool();
    }
    void startTool()
    {
            Tyresparts[RodId].EnableDrag(true);
            Arrow.SetPositionAndVisible(Tyresparts[RodId], true);
    }
    public void ArrowClick(GameObject obj)
    {
        Arrow.SetActive(false);
            obj.EnableDrag(false);
            obj.SetActive(false);
        RodId++;
            // RodId counts clicks: at 1, the next part is offered after half a second; at 2, the
            // drag phase starts.
            if (RodId > 1)
            {
                popup.popUp();
                Hand.arrowhandAnim(panelparts[count], Tyre);
            }
            else
            {
                Invoke("startTool", 0.5f);
            }
    }

    public void beginDrag(GameObject obj)
    {
        Hand.HideHand();
        curobj = obj;
        pos = curobj.transform.position;
        // Dragged object names must parse as integers. ValId is only read in the "Streeing" level,
        // where it indexes Tyresparts.
        ValId = int.Parse(curobj.name);
    }
    public void onDrag()
    {
        curobj.getMousePosition();
    }
    public void EndDrag()
    {
        if (Levelname == "Streeing")
        {
            float getDist = curobj.getDistance(Tyresparts[ValId]);
            if (getDist < 2)
            {
                print("COMEEEEEE");
                    curobj.SetActive(false);
                    Tyre.SetSprite(tyreSprs[count]);
                    count++;
                    // tyreSprs needs three entries: the two drops show sprites 0 and 1 on Tyre,
                    // and count reaching 2 gives BackTyres sprite 2.
                    if (count == 2)
                    {
                        popup.SetActive(false);
                        BackTyres.SetSprite(tyreSprs[count]);
                        onComplete.Invoke();
                    }
            }
            curobj.transform.position = pos;
        }
        else
        {
            float getDist = curobj.getDistance(Tyre);
            if (getDist < 5)
            {
                    curobj.SetActive(false);
                    Tyre.SetSprite(tyreSprs[count]);
                    count++;
                    if (count == 2)
                    {
                        popup.SetActive(false);
                        BackTyres.SetSprite(tyreSprs[count]);
                        onComplete.Invoke();
                    }
            }
            curobj.transform.position = pos;
        }
      
       
    }

    private void Update()
    {

    }
}
