/*
 * Drives a drag-and-drop cooking step in which a pointer-following proxy object, runObj, stands in
 * for whatever item is being dragged. The drop methods compare runObj's distance to targetObj to
 * decide whether the item lands. StoveControl and MixerControl share the isStoveOn toggle. Their
 * first press starts a loader bar and schedules EnableStove five seconds later, which points the
 * arrow back at btn, and their second press fires a UnityEvent from Steps. ShowFinalGroup ends the
 * level by scaling up the second group and naming LevelFinished1 to scaleTo, and LevelFinished1
 * shows the end buttons.
 */
using UnityEngine;
using UnityEngine.Events;

public class DragControl : MonoBehaviour
{
    public static DragControl instance;
    public GameObject arrow;
    public GameObject hand;
    public GameObject loader;
    public GameObject bar;
    public GameObject nextBtn;
    public GameObject doneBtn;
    public GameObject moreBtn;
    public GameObject hAd;

    public GameObject runObj;
    public GameObject dragObj;
    public GameObject targetObj;
    public GameObject btn;
    public GameObject fryP;
    public GameObject mixerP;
    public GameObject[] mixerItems;
    public GameObject[] groups;
    public Sprite[] btnsprs;

    public UnityEvent[] Steps;

    /// <summary>
    /// count indexes Steps, and only StoveControl advances it, by one for each switch-off.
    /// </summary>
    int curId, count;
    float dist, posY;
    public bool isStoveOn;
    string curName;

    Vector3 startPos;
    Sprite curSpr;
    GameObject curObj;

    SettingsManager settingMngr;

    void Start()
    {
        instance = this;
        // The object is looked up by name, so hAd stays null in scenes without it; every later use
        // checks for null.
        hAd = GameObject.Find("housead300x250");
        if (hAd != null)
        {
            hAd.HAdHideAndSetDefaultPos();
        }

        if (mixerP != null)
        {
            posY = mixerP.GetPosition().y;
        }
        
    }

    void Update()
    {

    }

    public void ShowFinalGroup()
    {
        groups.Active(false);
        groups[1].SetActive(true);
        groups[1].SetScale(0.5f);
        groups[1].scaleTo(1, 1, 1, 2, gameObject, "LevelFinished1");
    }


    public void EnableDragObj()
    {
        dragObj.popUp(0, 1);
        hand.arrowhandAnim(dragObj, targetObj, 1);
    }

    public void BeginDragRunObj(GameObject obj)
    {
        hand.HideHand();
        curObj = obj;
        curSpr = obj.GetSprite();
        if (obj.NameCheck())
        {
            // curId is parsed only when NameCheck returns true; otherwise it keeps its value from
            // an earlier drag.
            curId = int.Parse(obj.name);
        }
        curName = curObj.name;

        // A dragged Plate keeps its own look and stays visible. Every other item hides itself and
        // lends its sprite to runObj, so only the proxy is seen moving.
        if (curName == "Plate")
        {
            //do nothing
        }
        else
        {
            runObj.SetSprite(curSpr);
            curObj.setAlpha(0);
        }


        startPos = obj.transform.position;
        // runObj copies the item's rotation and scale before it is shown, so the proxy matches the
        // item on its first frame.
        runObj.SetRotation(obj);
        runObj.SetScale(obj);
        runObj.SetActive(true);

    }

    public void DragRunObj()
    {
        runObj.getMousePosition();
    }

    public void EndDragPlate()
    {
        // A drop lands when runObj is under 4 units from targetObj. The item is then swapped for
        // targetObj rather than moved.
        dist = runObj.getDistance(targetObj);
        if (dist < 4)
        {
            curObj.SetActive(false);
            targetObj.SetActive(true);
        }
        else
        {
            curObj.SetSprite(curSpr);
        }
        
        // Alpha is restored on both paths, undoing the setAlpha(0) from BeginDragRunObj.
        curObj.setAlpha(1);
        runObj.SetActive(false);
    }

    public void EndDragCap()
    {
        dist = runObj.getDistance(targetObj);
        if (dist < 4)
        {
            curObj.SetActive(false);
            targetObj.SetActive(true);
            // Landing the cap calls EnableStove straight away, so the arrow moves to btn without
            // waiting for a timer.
            EnableStove();
        }
        else
        {
            curObj.SetSprite(curSpr);
        }
        
        curObj.setAlpha(1);
        runObj.SetActive(false);
    }


    public void EnableStove()
    {
        // The bar is reset and any iTween still running on it is stopped before the loader is
        // hidden, so a bar started by StoveControl or MixerControl does not keep growing.
        if (loader != null)
        {
            bar.SetScale(0, 1, 1);
            if (iTween.Count(bar) > 0) iTween.Stop(bar);
            loader.SetActive(false);
        }


        arrow.SetPositionAndVisible(btn,true);
    }


    public void StoveControl()
    {
        if (isStoveOn == false)
        {
            fryP.SetActive(true);
            // EnableStove is scheduled by its name as a string, so renaming that method stops it
            // from being called. The 5 is the same figure later passed to the bar's scaleTo.
            Invoke("EnableStove", 5);
            if (btnsprs.Length > 0)
            {
                btn.SetSprite(btnsprs[1]);
            }
            loader.SetActive(true);
            bar.SetScale(0, 1, 1);
            bar.scaleTo(1, 1, 1, 5);
        }

        else
        {
            print("dafssssssssss-------->" + count);
            fryP.SetActive(false);
            // Steps[count] runs before count is incremented: the first switch-off fires Steps[0],
            // the second Steps[1], and so on. Steps therefore needs one entry for each switch-off.
            Steps[count].Invoke();
            print("dfsdfsdfsdfsd-------->" + count);
            count++;
            if (btnsprs.Length > 0)
            {
                btn.SetSprite(btnsprs[0]);
            }

        }

        // The flag flips after either branch, so presses alternate between the on and off paths.
        // The arrow stays hidden until EnableStove shows it again.
        isStoveOn = !isStoveOn;
        arrow.SetActive(false);
        btn.EnableDrag(false);
    }

    public void MixerControl()
    {
        // This method shares isStoveOn with StoveControl, so in a scene that uses both, a press on
        // one decides which branch the next press on the other takes.
        if (isStoveOn == false)
        {
            Invoke("EnableStove", 5);
            if (btnsprs.Length > 0)
            {
                btn.SetSprite(btnsprs[1]);
            }
            // Items 0 to 2 fade out while item 3 is switched on and fades in, all with the same 5
            // as the loader, so mixerItems needs at least four entries.
            mixerItems[0].FadeTo(1, 0, 5);
            mixerItems[1].FadeTo(1, 0, 5);
            mixerItems[2].FadeTo(1, 0, 5);
            mixerItems[3].SetActive(true);
            mixerItems[3].FadeTo(0, 1, 5);
            loader.SetActive(true);
            bar.SetScale(0, 1, 1);
            bar.scaleTo(1, 1, 1, 5);
        }

        else
        {
            // Unlike StoveControl, the off branch always fires Steps[0] and leaves count
            // unchanged.
            Steps[0].Invoke();
            if (btnsprs.Length > 0)
            {
                btn.SetSprite(btnsprs[0]);
            }

        }

        isStoveOn = !isStoveOn;
        arrow.SetActive(false);
        btn.EnableDrag(false);
    }

    public void ShowDoneBtn()
    {
        doneBtn.SetActive(true);
    }

    public void LevelFinished1()
    {
        // This is the method named to scaleTo in ShowFinalGroup. hAd is shown only if Start found
        // it.
        nextBtn.SetActive(true);
        if (hAd != null)
        {
            hAd.SetActive(true);
        }
        moreBtn.SetActive(true);
    }
}
