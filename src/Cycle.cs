/*
 * Runs a step-by-step bicycle assembly activity through UI event handlers that share one step
 * counter, curId, which indexes both parts and popups. ArrowShow points at the current part and
 * lets it be dragged, and clickevt sends it to CycleParts and advances the step. The chain, screw
 * and final popups are driven by their own button handlers. pumpAnim scrubs a pump animation from
 * a slider and counts three full strokes before raising onCompletePump.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Cycle : MonoBehaviour
{
    public GameObject CycleParts;
    public GameObject Arrow;
    public GameObject Chain;
    public GameObject cycleChain;
    public GameObject DoneBtn;
    public GameObject anim, puncher;
    public GameObject FinalPopUP;
    public GameObject[] parts;
    public GameObject[] popups;
    /// <summary>
    /// curId is advanced by clickevt, ChainPopup, valinc and gearpopUp alike; count holds finished
    /// pump strokes and stays between 0 and 3.
    /// </summary>
    int curId, count;
    public UnityEvent onComplete, onCompletePump;
    public Sprite ChainSprs,pagechainsprs,tempsprs;
    public Sprite[] tyreSprs;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ArrowShow()
    {
        parts[curId].EnableDrag(true);
        Arrow.SetPositionAndVisible(parts[curId], true);
    }

    public void clickevt()  // clickEvtBtn
    {
        Arrow.SetActive(false);
        parts[curId].EnableDrag(false);

        parts[curId].moveTo(parts[curId], CycleParts, 1, this.gameObject, "nextTool");
        // curId moves on as soon as the move starts, so later handlers already address the next
        // part or popup.
        curId++;
    }

    void nextTool()
    {
        onComplete.Invoke();
    }

    public void ChainPopup() // okbtn
    {
        Chain.EnableDrag(false);
        curId++;
        Chain.SetSprite(ChainSprs, 100, true);
        DoneBtn.SetActive(true);
    }

    public void dontbtnEvt()   // Dontbtn evt
    {
        cycleChain.SetActive(true);
        cycleChain.SetSprite(pagechainsprs, 100, true);
    }

    public void Chaindonebtn()
    {
        cycleChain.SetActive(true);
        cycleChain.SetSprite(tempsprs, 100, true);
    }

    public void valinc()
    {
        curId++;
    }

    public void pumpAnim(Slider myslide) 
    {
        // Once three strokes are counted, further slider changes are ignored.
        if (count < 3)
        {
            anim.gameObject.GetComponent<Animator>().speed = 0;
            // With speed 0 the animator stays frozen, so Play shows the frame at the slider's
            // normalized position; a slider at 0.5 shows the halfway frame.
            anim.gameObject.GetComponent<Animator>().Play("pumpAnimation", 0, myslide.normalizedValue);
            if (myslide.value == 1)
            {
                // Each call with the slider at exactly 1 shows the next tyre sprite, so tyreSprs
                // needs at least three entries.
                puncher.SetSprite(tyreSprs[count], 100, true);
                count++;
                if (count == 3)
                {
                    onCompletePump.Invoke();
                }


            }
        }
    }

    public void gearpopUp()  //clicking on screw
    {
        popups[curId].SetActive(true);
        curId++;
      
    }

    public void FinalCycle()  //ok btn evt of last popup
    {
        FinalPopUP.popUp();
    }
}
