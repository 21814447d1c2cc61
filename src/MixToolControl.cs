/*
 * Runs one drag-and-drop tool step. The player drags the tool onto a target, and a drop that lands
 * close enough hides the tool, turns on linked objects and fades or scales them over fadeTime.
 * Start prepares shared state and may open the step itself. StartTool and then ShowTool set
 * isMixStart, which BeginDrag, onDrag and EndDrag check before doing anything. Once isMixStart is
 * set, EndDrag returns the tool to its saved position, parent and sibling slot, hit or miss.
 * StopAnimation is scheduled after a hit: it restores or hides the tool, then calls DoInvoke
 * directly or names it as the follow-up of a move back.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;


public class MixToolControl : MonoBehaviour
{

    public int soundIndex;
    public int mixId;
    /// <summary>
    /// A drop counts as a hit only when the distance is below hitValue. fadeTime is the length
    /// given to each fade in EndDrag and also the delay before StopAnimation. startRotateZ is the z
    /// rotation set when a drag begins.
    /// </summary>
    public float hitValue, fadeTime, startRotateZ;
    public bool defaultStart;
    /// <summary>
    /// isLastHide hides the tool at the end instead of showing finalSpr. isFirstMove and isLastMove
    /// add a move between movePoses entries in Start and StopAnimation. The three fade flags choose
    /// how fadeObjs and animFadeObjs change on a hit.
    /// </summary>
    public bool isLastHide, isFirstMove, isLastMove, isScaleFadeForFadeObj, isScaleFadeForAnimObj, isFillFadeForAnimObj;
    public GameObject toolHit, endHit, animator, myPopup, Waterpart;
    /// <summary>
    /// movePoses needs at least two entries whenever isFirstMove or isLastMove is set, since both
    /// moves read indices 0 and 1.
    /// </summary>
    public GameObject[] animObjs, fadeObjs, animFadeObjs, movePoses;
    public GameObject arrow, hand, nextBtn, moreBtn, doneBtn, hAd;
    public Transform dragParent;
    public Sprite dragSpr, finalSpr;

    public UnityEvent OnComplete;
    public Sprite[] watersprs;
    public string levelName;

    /// <summary>
    /// childIndex and tempParent hold the tool's sibling slot and parent from BeginDrag so EndDrag
    /// can put both back. cnt counts the steps of the Waterpart1 alpha ramp.
    /// </summary>
    private int childIndex, cnt;
    private float dist;
    /// <summary>
    /// isMixStart stays false until ShowTool runs, so drag events before that are ignored.
    /// </summary>
    private bool isMixStart;
    /// <summary>
    /// Pos is the world position taken at Start; EndDrag returns the tool to it on every handled
    /// drop.
    /// </summary>
    private Vector3 Pos;
    private Sprite mySpr;
    private Transform tempParent;
    private GameObject curObj, curHitObj;

    void Start()
    {
        curObj = gameObject;
        Pos = curObj.transform.position;

        if (toolHit != null)
        {
            // Distance is measured from toolHit when one is set, otherwise from the tool itself.
            curHitObj = toolHit;
        }
        else
        {
            curHitObj = curObj;
        }
        if (endHit == null)
        {
            // Without an explicit target, the first fade object becomes the drop target, so
            // fadeObjs then needs at least one entry.
            endHit = fadeObjs[0];
        }

        if (animObjs.Length > 0)
        {
            animObjs.Active(false);
        }
        if (fadeObjs.Length > 0)
        {
            fadeObjs.Active(false);
        }

        gameObject.EnableDrag(false);

        // With defaultStart off, nothing here opens the step; StartTool has to be called from
        // outside.
        if (defaultStart)
        {
            if (isFirstMove)
            {
                // The name "StartTool" is handed over together with this object, matching the
                // public method below as the follow-up of the move.
                gameObject.moveTo(movePoses[0], movePoses[1], 1, gameObject, "StartTool");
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
    public void StartTool()
    {
        // When a popup is assigned, this method only shows the popup and does not call ShowTool,
        // so isMixStart stays false here.
        if (myPopup != null)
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
        // The pop-up effect plays only for self-started tools; otherwise the tool is just
        // activated and made visible.
        if (defaultStart)
        {
            gameObject.popUp(0, 1, 1);
        }
        gameObject.VisibleObj(true);
        isMixStart = true;

        if (endHit != null)
        {
            // The hand hint points from the tool to the drop target; BeginDrag hides it again.
            hand.arrowhandAnim(gameObject, endHit, 1);
        }
    }

    public void BeginDrag()
    {
        if (isMixStart)
        {
            hand.HideHand();
            // The tilt set here is undone by EndDrag, which sets the rotation back to zero.
            curObj.SetRotation(0, 0, startRotateZ);

            if (dragSpr != null)
            {
                // The sprite is swapped only when the tool has an Image. mySpr keeps the previous
                // sprite so a missed drop can restore it.
                if (curObj.GetComponent<Image>() != null)
                {
                    mySpr = curObj.GetSprite();
                    curObj.SetSprite(dragSpr, 100);
                }
            }
            if (animator != null)
            {
                animator.EnableAnimation(true);
            }
            if (dragParent != null)
            {
                // The sibling index and parent are saved before moving under dragParent, so
                // EndDrag can restore the exact order.
                childIndex = curObj.transform.GetSiblingIndex();
                tempParent = curObj.transform.parent;
                curObj.transform.SetParent(dragParent);
            }
        }
    }

    public void onDrag()
    {
        if (isMixStart)
        {
            curObj.getMousePosition();
        }
    }

    public void EndDrag()
    {
        if (isMixStart)
        {
            // Example: with hitValue 2, a distance of 1.5 is a hit, while exactly 2 is a miss.
            dist = curHitObj.getDistance(endHit);
            if (dist < hitValue)
            {
                curObj.VisibleObj(false);
                if (animObjs.Length > 0)
                {
                    animObjs.Active(true);
                    // Only the "Guitar" level starts the water ramp and a particle sound; the
                    // ramp's first step runs 0.1 s after the hit.
                    if (levelName == "Guitar")
                    {
                        Invoke("Waterpart1", 0.1f);
                        SettingsManager.Instance.PlayParticleSnd(6);
                        print("WaterPouringStart");
                    }
                }
                fadeObjs.Active(true);
                animFadeObjs.Active(true);

                // isScaleFadeForFadeObj grows fadeObjs from scale 0 over fadeTime; otherwise they
                // stay at scale 1 and FadeTo receives 0, 1 and fadeTime.
                if (isScaleFadeForFadeObj)
                {
                    if (fadeObjs.Length > 0)
                    {
                        for (int i = 0; i < fadeObjs.Length; i++)
                        {
                            fadeObjs[i].SetScale(0);

                            fadeObjs[i].scaleTo(1, 1, 1, fadeTime);
                        }
                    }
                }
                else
                {
                    if (fadeObjs.Length > 0)
                    {
                        for (int i = 0; i < fadeObjs.Length; i++)
                        {
                            fadeObjs[i].SetScale(1);
                            fadeObjs[i].FadeTo(0, 1, fadeTime);
                        }
                    }
                }

                // The three animFadeObjs modes exclude each other and are checked in this order:
                // fill, then scale, then plain fade.
                if(isFillFadeForAnimObj)
                {
                    if (animFadeObjs.Length > 0)
                    {
                        for (int i = 0; i < animFadeObjs.Length; i++)
                        {
                            animFadeObjs[i].SetScale(1);
                            animFadeObjs[i].SetActive(true);
                         
                            // Only indices 0 to 4 get a fill driver, one per AnimFillUpdate
                            // method; a sixth or later object is only shown at scale 1.
                            if (i == 0)
                            {
                                // The method name passed here matches AnimFillUpdate0, which
                                // writes a float into the fill of animFadeObjs[0]; indices 1 to 4
                                // pair the same way.
                                animFadeObjs[i].ValueUpdate(1, 0, fadeTime, gameObject, "AnimFillUpdate0");

                            }
                            else if (i == 1)
                            {

                                animFadeObjs[i].ValueUpdate(1, 0, fadeTime, gameObject, "AnimFillUpdate1");

                            }
                            else if (i == 2)
                            {
                                animFadeObjs[i].ValueUpdate(1, 0, fadeTime, gameObject, "AnimFillUpdate2");
                            }
                            else if (i == 3)
                            {
                                animFadeObjs[i].ValueUpdate(1, 0, fadeTime, gameObject, "AnimFillUpdate3");
                            }
                            else if (i == 4)
                            {
                                animFadeObjs[i].ValueUpdate(1, 0, fadeTime, gameObject, "AnimFillUpdate4");
                            }
                        }
                    }
                }
                else if (isScaleFadeForAnimObj)
                {
                    if (animFadeObjs.Length > 0)
                    {
                        for (int i = 0; i < animFadeObjs.Length; i++)
                        {
                            animFadeObjs[i].SetScale(1);
                            animFadeObjs[i].scaleTo(0, 0, 0, fadeTime);
                        }
                    }
                }
                else
                {
                    if (animFadeObjs.Length > 0)
                    {
                        for (int i = 0; i < animFadeObjs.Length; i++)
                        {
                            animFadeObjs[i].SetScale(1);
                            animFadeObjs[i].FadeTo(1, 0, fadeTime);
                        }
                    }
                }

                 // StopAnimation runs fadeTime seconds after the hit, matching the length of the
                 // fades started above.
                 Invoke("StopAnimation", fadeTime);

            }
            else
            {
                // On a miss the drag sprite is undone; from here the tool is put back the same way
                // as after a hit.
                if (dragSpr != null)
                {
                    curObj.SetSprite(mySpr, 100);

                }
            }

            if (animator != null)
            {
                animator.EnableAnimation(false);
            }
            // Position is reset before reparenting. Unity's SetParent keeps the world position by
            // default, so the tool stays at Pos under its old parent.
            curObj.transform.position = Pos;
            if (dragParent != null)
            {
                curObj.transform.SetParent(tempParent);
                // The sibling index is applied after SetParent because it counts within the
                // restored parent.
                curObj.transform.SetSiblingIndex(childIndex);
            }
            curObj.SetRotation(0, 0, 0);
        }
    }

    /// <summary>
    /// AnimFillUpdate0 to 4 each write a float into the fill of one fixed animFadeObjs index; the
    /// FadeFillUpdate methods below do the same for the same indices.
    /// </summary>
    void AnimFillUpdate0(float val)
    {
        animFadeObjs[0].FillValue(val);
    }
    void AnimFillUpdate1(float val)
    {
        animFadeObjs[1].FillValue(val);
    }
    void AnimFillUpdate2(float val)
    {
        animFadeObjs[2].FillValue(val);
    }
    void AnimFillUpdate3(float val)
    {
        animFadeObjs[3].FillValue(val);
    }
    void AnimFillUpdate4(float val)
    {
        animFadeObjs[4].FillValue(val);
    }
    void FadeFillUpdate0(float val)
    {
        animFadeObjs[0].FillValue(val);
    }
    void FadeFillUpdate1(float val)
    {
        animFadeObjs[1].FillValue(val);
    }
    void FadeFillUpdate2(float val)
    {
        animFadeObjs[2].FillValue(val);
    }
    void FadeFillUpdate3(float val)
    {
        animFadeObjs[3].FillValue(val);
    }
    void FadeFillUpdate4(float val)
    {
        animFadeObjs[4].FillValue(val);
    }
    void StopAnimation()
    {
        if (animObjs.Length > 0)
        {
            animObjs.Active(false);
        }
        curObj.EnableDrag(false);

        if (isLastHide)
        {
            curObj.SetActive(false);
        }
        else
        {
            if (finalSpr != null)
            {
                // The hit hid the tool by alpha; the finished tool shows again, still not draggable.
                curObj.setAlpha(1);
                curObj.SetSprite(finalSpr, 100);
            }
        }

        if (isLastMove)
        {
            // The closing move runs from movePoses[1] to movePoses[0], the reverse of Start's
            // move, and passes "DoInvoke" the way Start passes "StartTool".
            gameObject.moveTo(movePoses[1], movePoses[0], 1, gameObject, "DoInvoke");
        }
        else
        {
            DoInvoke();
        }
    }
    void DoInvoke()
    {
         // OnComplete fires here, reached straight from StopAnimation or named as the follow-up of
         // the closing move.
         OnComplete.Invoke();
    }

    /// <summary>
    /// nextBtn and moreBtn must be assigned; hAd is optional.
    /// </summary>
    public void LevelFinished1()
    {
        nextBtn.SetActive(true);
        if (hAd != null)
        {
            hAd.SetActive(true);
        }
        moreBtn.SetActive(true);
    }
    /// <summary>
    /// Raises Waterpart's alpha by 0.05 every 0.1 s; 25 steps add 1.25 over about 2.5 s, then the
    /// sounds stop. cnt is not reset in this class, so the 25 steps are counted over the
    /// component's lifetime.
    /// </summary>
    void Waterpart1()
    {
        if (cnt < 25)
        {
            Waterpart.setAlpha(Waterpart.getAlpha() + 0.05f);
            cnt++;
            Invoke("Waterpart1", 0.1f);
        }
        else
        {
            SettingsManager.Instance.StopSounds();
            print("waterSoundStop");
        }
    }
}
