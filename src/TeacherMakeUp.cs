/*
 * Runs a timed makeup mini-game in which table items become draggable one at a time, and each
 * finished step unlocks the next item and its hint arrow. BeginDrag reads the item id from the
 * dragged object's name and stores its start position. Ondrag does the per-frame work for that id,
 * and EndDrag handles the items that are dropped onto a target. Progress goes into scaleVal, and
 * loaderbar or LoaderBar2 fills the bar from it; at 1 or more they call disableObjects, which
 * locks the finished item and unlocks the next. The shared counters curDragId, showerCount,
 * tempCount, btncount, eyecreamcnt and finalcount set which branch runs next, so the order of
 * steps matters.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeacherMakeUp : MonoBehaviour
{
    public GameObject runObj, loader, Bar, timeDisp, hand, EyeClose, tempPimples, LeftBtn, RightBtn, leftEB, RightEB, dneBtn, Morebtn, setsLeftPos, pluckerAnim,setMidPos, GoldButton,DummyGold,goldArrow,goldBook, goldbooktop,goldbookFrnt,setRightPos;
    /// <summary>
    /// Arrows is indexed both by item id and by fixed slots: BeginDrag hides slot 9 for item 8,
    /// slot 10 for item 9 and slot 11 for item 10.
    /// </summary>
    public GameObject[] Sets, tableItems, ToolHit, dust, Pimples, Creams, FaceWash, GoldOnface, KiwiOnFace, EyeBrowHair, Brushes, EyeBrowDust, EyeUnderCream, EyeAnim, Arrows, tempArrow, eyeCreamArrrow, plate, CreamScrathCardA, CreamScrathCardE, faceMask,CreamOrder;
    public ParticleSystem[] Particle;
    public Text timeDispTxt;
    public Sprite[] BrushSpr, tempSpr;
    /// <summary>
    /// Per-id gate read by Ondrag; a drag does nothing unless its entry is true. Ids 0 to 10 fit
    /// the 11 entries.
    /// </summary>
    private bool[] Oncheck = new bool[11];
    public bool set0, set1, set2;
    /// <summary>
    /// The countdown starts at 4:59 and is only changed by timer.
    /// </summary>
    private float sec = 59, min = 4;
    public GameObject CurObj;
    public EraseProgress[] Erase,Erase2;
    /// <summary>
    /// curDragId is parsed from the dragged object's name. showerCount selects which stage the
    /// shower tool (id 3) is at. eyecreamcnt is 1 for the first eye and 2 for the second.
    /// finalcount becomes 1 only through RighteyeBtn, which triggers the end popups.
    /// </summary>
    public int curDragId, showerCount, eyecreamcnt,finalcount,tempEyeCount;
    public float FadeVal, HitVal, scaleVal,creamVal,PimpleHitVal;
    /// <summary>
    /// World position of the dragged item when the drag began; tools are moved back here when a
    /// drag ends or a step completes.
    /// </summary>
    private Vector3 Pos;
    private int SetCount;
    /// <summary>
    /// Index of the set currently shown in the middle, from 0 to 2; LeftAndRightArrow and CallArrw
    /// branch on it.
    /// </summary>
    private int btncount=0;
    /// <summary>
    /// Index passed to disableObjects after a shower step. Reaching 3 resets it and shows RightBtn,
    /// and 9 is the value used for the face-wash rinse.
    /// </summary>
    private int tempCount = 0;

    /// <summary>
    /// Locks every table item and hides every arrow, then IntLevel unlocks only item 0. This
    /// guarantees the game begins with exactly one draggable tool.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < Arrows.Length; i++)
        {
            Arrows[i].SetActive(false);
        }
        for (int i = 0; i < tableItems.Length; i++)
        {
            tableItems[i].EnableDrag(false);
        }
        IntLevel();
    }

    /// <summary>
    /// Unlocks tool 0 with its arrow and Ondrag gate, and hides the eye buttons and RightBtn until
    /// later steps show them.
    /// </summary>
    void IntLevel()
    {
        leftEB.SetActive(false);
        RightEB.SetActive(false);
        RightBtn.SetActive(false);
        Arrows[0].SetActive(true);
        tableItems[0].EnableDrag(true);
        Oncheck[0] = true;
        
    }

    /// <summary>
    /// Runs one second after LeftAndRightArrow, once the set has slid into place, and points at the
    /// first tool of the newly shown set.
    /// </summary>
    void CallArrw() {
        if (btncount == 1)
        {
            Arrows[5].SetActive(true);
        }
        else if (btncount == 2)
        {
            Arrows[9].SetActive(true);
        }
    }
    /// <summary>
    /// Slides the current set to the left position and the next set to the middle, then advances
    /// btncount. The first press happens after the third shower wash; the second happens after the
    /// face-wash rinse.
    /// </summary>
    public void LeftAndRightArrow()
    {
        #region Arrows to set1
        if (btncount == 0)
        {
            Creams[2].SetActive(false);
            tempPimples.SetActive(false);
            tempCount = 5;
            // disableObjects branches on curDragId, not on n. Here curDragId is still 3 from the
            // last shower drag, so this unlocks item 5, stops the shower particles and advances
            // showerCount from 3 to 4.
            disableObjects(tempCount);
            Sets[btncount].moveTo(Sets[btncount],setsLeftPos,1);
            Sets[btncount+1].moveTo(Sets[btncount + 1], setMidPos,1);
            // CallArrw is delayed by one second, so it reads btncount after the increment below:
            // btncount 0 becomes 1 and Arrows[5] appears.
            Invoke("CallArrw", 1f);
            RightBtn.SetActive(false);
            btncount++;
        }
        else
        if (btncount == 1)
        {
            Sets[btncount].moveTo(Sets[btncount], setsLeftPos, 1);
            Sets[btncount + 1].moveTo(Sets[btncount + 1], setMidPos, 1);

            RightBtn.SetActive(false);
            btncount++;
            Invoke("CallArrw", 1f);

        }
        #endregion
    }

    /// <summary>
    /// Replaces the gold button with the gold book popup and its arrow; Arrows[9], shown by
    /// CallArrw for the second set, is hidden here.
    /// </summary>
    public void GolDbuttn() {
        Arrows[9].SetActive(false);
        goldBook.SetActive(true);
        goldBook.popUp(0,1,1);
        goldArrow.SetActive(true);
        DummyGold.SetActive(false);
        GoldButton.SetActive(false);
    }
    public void goldBookOpen() {
        goldArrow.SetActive(false);
        goldbooktop.SetActive(false);
        // Calls arrowhandAnim with the gold book and dust[1].
        hand.arrowhandAnim(goldBook,dust[1],1);

    }
    /// <summary>
    /// Ends the step for the tool in curDragId and unlocks item n: it passes false to EnableDrag
    /// for the finished tool, true for item n, and sets an Ondrag gate. Some branches open a gate
    /// or arrow other than n, such as gate 9 for id 8 or Arrows[3] for id 10, so n is not always
    /// the unlocked id.
    /// </summary>
    void disableObjects(int n)
    {
        if (curDragId == 0 || curDragId == 1 || curDragId == 2)
        {
            tableItems[curDragId].EnableDrag(false);
            Brushes[curDragId].SetActive(true);
            runObj.SetActive(false);
            runObj.transform.position = Pos;
            tableItems[n].EnableDrag(true);
            Arrows[n].SetActive(true);
            Oncheck[n] = true;
        }
        else
        if (curDragId == 3)
        {

            print("tempcount" + tempCount);
            CurObj.transform.position = Pos;
            tableItems[curDragId].EnableDrag(false);

            // Stages 0 to 3 use Particle[0] and stages 4 and 5 use Particle[3]; this mirrors the
            // choice made in BeginDrag.
            if (showerCount == 0 || showerCount == 1 || showerCount == 2 || showerCount == 3)
            {
                Particle[0].Stop();
            }
            else if (showerCount == 4 || showerCount == 5)
            {
                Particle[3].Stop();
            }
            tableItems[n].EnableDrag(true);
            print("nnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnnn" + n);
            Oncheck[n] = true;
            // Each shower completion advances the stage here. Callers that test showerCount after
            // this call therefore see the new value.
            showerCount++;

            // After the third wash, tempCount has reached 3. It is reset to 0 so it can count
            // again later, and RightBtn is shown to move to the next set.
            if (tempCount == 3)
            {
                tempCount = 0;
                print(tempCount);
                print("btnEnable");
                RightBtn.SetActive(true);

            }
            // For the rinse, n is 9: gate 8 opens for the gold item and gate 9, set true just
            // above, is closed again.
            if (tempCount==9)
            {
                Oncheck[8] = true;
                Oncheck[n] = false;
            }
        }
        else
        if (curDragId == 5)
        {
            CurObj.transform.position = Pos;
            tableItems[curDragId].EnableDrag(false);
            tableItems[n].EnableDrag(true);
            Arrows[n].SetActive(true);
            Oncheck[n] = true;
        }
        else
        if (curDragId == 4)
        {
            CurObj.transform.position = Pos;
            tableItems[curDragId].EnableDrag(false);
            tableItems[n].EnableDrag(true);
            Arrows[n].SetActive(true);
            Oncheck[n] = true;
        }
        else
        if (curDragId == 6)
        {
            CurObj.transform.position = Pos;
            tableItems[curDragId].EnableDrag(false);
            tableItems[n].EnableDrag(true);
            Arrows[n].SetActive(true);
            Oncheck[n] = true;
        }
        else
        if (curDragId == 7)
        {
            // Finishing the face-wash tool resets the shower to stage 3, so the next shower drag
            // rinses FaceWash[0] instead of a cream. It also unlocks item n (8) and shows the gold
            // button.
            showerCount = 3;
            runObj.SetActive(false);
            runObj.transform.position = Pos;
            tableItems[curDragId].EnableDrag(false);
            GoldButton.SetActive(true);
            tableItems[n].EnableDrag(true);
            Arrows[showerCount].SetActive(true);
            Oncheck[3] = true;
        }
        else
        if (curDragId == 8)
        {
            CurObj.transform.position = Pos;
            tableItems[curDragId].EnableDrag(false);
            tableItems[n].EnableDrag(true);
            Arrows[n].SetActive(true);
            // Ids 8, 9 and 10 open the gate one above their own id, so each drop enables the
            // following item.
            Oncheck[9] = true;
        }
        else
        if (curDragId == 9)
        {
            CurObj.transform.position = Pos;
            tableItems[curDragId].EnableDrag(false);
            tableItems[n].EnableDrag(true);
            Arrows[n].SetActive(true);
            Oncheck[10] = true;
        }
        else
        if (curDragId == 10)
        {
            CurObj.transform.position = Pos;
            tableItems[curDragId].EnableDrag(false);
            tableItems[n].EnableDrag(true);
            // Called from RighteyeBtn with n = 12. It reopens the shower (gate 3 and Arrows[3])
            // for the last rinse, and raising finalcount to 1 makes that rinse show the finish
            // buttons.
            Arrows[3].SetActive(true);
            finalcount++;
            print("final N = " + n);
            Oncheck[3] = true;
        }
    }
    /// <summary>
    /// Called every 0.05 s by InvokeRepeating. Each call lowers sec by one, and when sec reaches 0
    /// it rolls over to 59 and lowers min. Starting at 4:59, the first rollover happens on tick 60
    /// and each later one 59 ticks after that, so min reaches 0 on tick 237, about 12 s after the
    /// 0.5 s delay.
    /// </summary>
    void timer()
    {
        if (sec == 0)
        {

            min--;
            sec = 59;

        }
        // This is true on the same tick min drops to 0, because sec was just reset to 59. That
        // tick stops the timer, removes the mask and cream, and shows the left-eye button.
        if (min == 0 && sec > 0)
        {
            CancelInvoke("timer");
            timeDisp.SetActive(false);
            faceMask[2].SetActive(false);
            CreamScrathCardE[2].SetActive(false);
            Invoke("lefteyearrw",.5f);
            leftEB.SetActive(true);
        }
        sec--;
        // The text is not zero-padded, so it reads "3:5" rather than "3:05".
        string timer = min + ":" + sec;
        timeDispTxt.text = timer;
    }
    void lefteyearrw() {
        tempArrow[0].SetActive(true);
    }

    /// <summary>
    /// The first of two eye buttons removes the left kiwi slice, shows item 10 without letting it
    /// be dragged, and passes the prompt to the right-eye button.
    /// </summary>
    public void lefteyebtn()
    {
        tempArrow[0].SetActive(false);
        KiwiOnFace[0].SetActive(false);
        tableItems[10].SetActive(true);
        tableItems[10].EnableDrag(false);
        tempArrow[1].SetActive(true);
        leftEB.SetActive(false);
        RightEB.SetActive(true);

    }
    /// <summary>
    /// Removes the right slice and calls disableObjects(12) while curDragId is still 10 from the
    /// last kiwi drop, so the id-10 branch reopens the shower for the final rinse.
    /// </summary>
    public void RighteyeBtn()
    {
        tempArrow[1].SetActive(false);
        KiwiOnFace[1].SetActive(false);
        tableItems[11].SetActive(true);
        tableItems[11].EnableDrag(false);
        CreamScrathCardE[3].SetActive(true);
        RightEB.SetActive(false);
        disableObjects(12);
    }

    /// <summary>
    /// Fills the bar for tools whose progress comes from alpha values computed in Ondrag (scaleVal
    /// from 0 to 1). When scaleVal reaches 1 it closes that tool's gate and unlocks the next tool,
    /// according to curDragId.
    /// </summary>
    void loaderbar()
    {
        if (curDragId == 0 || curDragId == 1 || curDragId == 2)
        {
            if (scaleVal >= 1)
            {   
                SettingsManager.Instance.StopSounds();
                loader.SetActive(false);
                print("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
                disableObjects(3);
                Oncheck[curDragId] = false;
                Bar.GetComponent<Image>().fillAmount = 0;
                EyeClose.SetActive(false);
            }
            else
            {
                Bar.GetComponent<Image>().fillAmount = scaleVal;
            }
        }
        else
        if (curDragId == 3)
        {
            if (scaleVal >= 1)
            {
                SettingsManager.Instance.StopSounds();
                loader.SetActive(false);
                print("bbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbb");
                // After disableObjects(tempCount) returns, showerCount is already one higher, so
                // Arrows[showerCount] points at the newly unlocked item. At stage 3 or more that
                // arrow is hidden instead.
                if (showerCount != 3)
                {

                    tempCount++;

                    disableObjects(tempCount);

                    if (showerCount < 3)
                    {
                        Arrows[showerCount].SetActive(true);
                    }
                    else
                    {
                        Arrows[showerCount].SetActive(false);
                    }

                    Oncheck[curDragId] = false;
                    print("hai");

                }
                else if (showerCount == 3)
                {

                    // Stage 3 is the face-wash rinse, and tempCount 9 selects the special gate
                    // handling in disableObjects. The showerCount == 4 branch that follows cannot
                    // be reached, because the first test already takes every value other than 3.
                    tempCount = 9;
                    RightBtn.SetActive(true);
                    disableObjects(tempCount);
                    Oncheck[curDragId] = false;

                }
                else if (showerCount == 4)
                {

                    Oncheck[curDragId] = false;
                    print("ffffffffffffffffffffffiiiiiiiiiiiiiiiiinnnnnnnnnnnnnnnnnnnnish");
                }

                Bar.GetComponent<Image>().fillAmount = 0;
                EyeClose.SetActive(false);
                // finalcount is 1 only after RighteyeBtn, so this shows the done and more buttons
                // only on the last shower completion.
                if (finalcount == 1)
                {
                    Particle[3].Stop();
                    tableItems[12].popUp(1, 0, 1);
                    plate[0].popUp(1, 0, 1);
                    dneBtn.SetActive(true);
                    Morebtn.SetActive(true);

                }


            }
            else
            {
                Bar.GetComponent<Image>().fillAmount = scaleVal;
            }
        }
        else
        if (curDragId == 5)
        {
            
            if (scaleVal >= 1)
            {
                SettingsManager.Instance.StopSounds();
                loader.SetActive(false);
                print("cccccccccccccccccccccccccccccccccccccccccccccc");


                Oncheck[curDragId] = false;
                disableObjects(4);
                Bar.GetComponent<Image>().fillAmount = 0;

            }
            else
                Bar.GetComponent<Image>().fillAmount = scaleVal;

        }
        else
        if (curDragId == 4)
        {
            if (scaleVal >= 1)
            {
                SettingsManager.Instance.StopSounds();
                loader.SetActive(false);
                print("ffffffffffffffffffffffffffffffffffffffffffffffffff");

                
                Oncheck[curDragId] = false;
                disableObjects(6);
                // Arms the first eye-cream drop for tool 6, which item 6 unlocked just above.
                eyecreamcnt = 1;
                Bar.GetComponent<Image>().fillAmount = 0;
                pluckerAnim.EnableAnimation(false);

            }
            else
                Bar.GetComponent<Image>().fillAmount = scaleVal;
            
        }
        else
        if (curDragId == 7)
        {
            if (scaleVal >= 1)
            {
                SettingsManager.Instance.StopSounds();
                loader.SetActive(false);
                print("ffffffffffffffffffffffffffffffffffffffffffffffffff");

                
                Oncheck[curDragId] = false;
                // Finishing the face-wash tool (id 7) unlocks item 8. The id-7 branch of
                // disableObjects also resets showerCount to 3 for the rinse.
                disableObjects(8);
                EyeClose.SetActive(false);
                Bar.GetComponent<Image>().fillAmount = 0;

            }
            else
                Bar.GetComponent<Image>().fillAmount = scaleVal;
            
        }

    }

    /// <summary>
    /// Fills the bar from the erase progress of the scratch cards. For brush ids 0 to 2, scaleVal
    /// is Erase progress + 0.2, so progress 0.8 completes the step. For the shower it is Erase2
    /// progress + 0.1, so 0.9 completes it.
    /// </summary>
    void LoaderBar2()
    {
        if (curDragId == 0)
        {
            scaleVal = Erase[curDragId].GetProgress() + .2f;
            if (scaleVal >= 1)
            {
                SettingsManager.Instance.StopSounds();
                loader.SetActive(false);
                // Completing a brush swaps the applied-cream card (A) for the card the shower will
                // erase (E) and hides that mask and dust layer. Tool 0 unlocks the shower at item
                // 3.
                CreamOrder[curDragId].SetActive(false);
                print("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
                disableObjects(3);
                Oncheck[curDragId] = false;
                Bar.GetComponent<Image>().fillAmount = 0;
                EyeClose.SetActive(false);
                CommonManager.IsErase = false;
                CreamScrathCardA[curDragId].SetActive(false);
                faceMask[curDragId].SetActive(false);
                dust[0].SetActive(false);
                CreamScrathCardE[curDragId].SetActive(true);
            }
            else
            {
                Bar.GetComponent<Image>().fillAmount = scaleVal;
            }
        }
        if (curDragId == 1)
        {
            scaleVal = Erase[curDragId].GetProgress() + .2f;
            if (scaleVal >= 1)
            {
                SettingsManager.Instance.StopSounds();
                loader.SetActive(false);
                CreamOrder[curDragId].SetActive(false);
                print("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
                disableObjects(3);
                Oncheck[curDragId] = false;
                Bar.GetComponent<Image>().fillAmount = 0;
                EyeClose.SetActive(false);
                CommonManager.IsErase = false;
                CreamScrathCardA[curDragId].SetActive(false);
                faceMask[curDragId].SetActive(false);
                dust[1].SetActive(false);
                CreamScrathCardE[curDragId].SetActive(true);
            }
            else
            {
                Bar.GetComponent<Image>().fillAmount = scaleVal;
            }
        }
        if (curDragId == 2)
        {
            scaleVal = Erase[curDragId].GetProgress() + .2f;
            if (scaleVal >= 1)
            {
                SettingsManager.Instance.StopSounds();
                loader.SetActive(false);
                CreamOrder[curDragId].SetActive(false);
                print("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
                disableObjects(3);
                Oncheck[curDragId] = false;
                Bar.GetComponent<Image>().fillAmount = 0;
                EyeClose.SetActive(false);
                CommonManager.IsErase = false;
                CreamScrathCardA[curDragId].SetActive(false);
                faceMask[curDragId].SetActive(false);
                dust[2].SetActive(false);
                CreamScrathCardE[curDragId].SetActive(true);
            }
            else
            {
                Bar.GetComponent<Image>().fillAmount = scaleVal;
            }
        }
        if (curDragId == 3)
        {
            if (showerCount != 4)
            {
                // Stage 4 reuses Erase2[3]; every other stage reads its own entry.
                scaleVal = Erase2[showerCount].GetProgress() + .1f;
            }
            else {
                scaleVal = Erase2[3].GetProgress() + .1f;
            }
            if (scaleVal >= 1)
            {
                loader.SetActive(false);
                print("bbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbb");
                // Same unlocking as the shower branch in loaderbar. For example, the first wash
                // takes tempCount from 0 to 1, unlocks brush 1, moves showerCount to 1 and shows
                // Arrows[1].
                if (showerCount != 3)
                {
                    
                    tempCount++;
                    disableObjects(tempCount);
                    
                    if (showerCount < 3)
                    {
                        Arrows[showerCount].SetActive(true);
                    }
                    else
                    {
                        Arrows[showerCount].SetActive(false);
                    }
                    
                    Oncheck[curDragId] = false;
                    print("hai");

                }
                else if (showerCount == 3)
                {
                    tempCount = 9;
                    RightBtn.SetActive(true);
                    disableObjects(tempCount);
                    Oncheck[curDragId] = false;

                }
                else if (showerCount == 4)
                {
                    Oncheck[curDragId] = false;
                    print("ffffffffffffffffffffffiiiiiiiiiiiiiiiiinnnnnnnnnnnnnnnnnnnnish");
                }
                // By now disableObjects has already advanced showerCount, so the values seen here
                // are 1 or 2. For 1, card A[1] and cream 1 are shown and card E[0] and cream 0 are
                // hidden, which prepares the next brush.
                if (showerCount == 0 || showerCount == 1 || showerCount == 2)
                {
                    print("CreammmmmmShowerCount"+showerCount);
                    CreamScrathCardA[showerCount].SetActive(true);
                    CreamScrathCardE[showerCount-1].SetActive(false);
                    Creams[showerCount - 1].SetActive(false);
                    Creams[showerCount].SetActive(true);
                }
                
                if (showerCount == 4)
                {
                    CreamScrathCardE[2].SetActive(false);
                }
                // tempPimples is hidden only at stage 5; every other completion here shows it
                // again.
                if (showerCount == 5)
                {
                    tempPimples.SetActive(false);
                }
                else
                {
                    tempPimples.SetActive(true);
                }

                Bar.GetComponent<Image>().fillAmount = 0;

                EyeClose.SetActive(false);
                // The final rinse pops up item 12 and the plate, and shows the done and more
                // buttons.
                if (finalcount == 1)
                {
                    
                    tableItems[12].popUp(1, 0, 1);
                    CreamOrder[3].SetActive(false);
                    plate[0].popUp(1, 0, 1);
                    dneBtn.SetActive(true);
                    Morebtn.SetActive(true);

                }


            }
            else
            {
                Bar.GetComponent<Image>().fillAmount = scaleVal;
            }
        }

    }
    /// <summary>
    /// Runs one second after the first eye-cream animation: it brings the cream back and points at
    /// the second eye.
    /// </summary>
    void stopcreamAnim() {
        EyeAnim[0].SetActive(false);
        CurObj.SetActive(true);
        Arrows[6].SetActive(true);
    }
    /// <summary>
    /// Runs after the second eye animation. It locks the cream tool and, while curDragId is still
    /// 6, unlocks item 7.
    /// </summary>
    void stopcreamAnim2()
    {
        EyeAnim[1].SetActive(false);
        tableItems[curDragId].EnableDrag(false);
        CurObj.SetActive(true);
        EyeClose.SetActive(false);
        disableObjects(7);

    }
    /// <summary>
    /// Plays the under-eye animation for the eye selected by eyecreamcnt and returns the cream to
    /// its start position. Only the first call raises eyecreamcnt, so the second drop goes to the
    /// second eye.
    /// </summary>
    void creamAnim()
    {
        if (eyecreamcnt == 1)
        {
            eyeCreamArrrow[0].SetActive(false);
            EyeAnim[0].SetActive(true);
            EyeAnim[0].Play("eyecream1", true);
            EyeUnderCream[0].SetActive(true);
            CurObj.transform.position = Pos;
            eyecreamcnt++;
            Invoke("stopcreamAnim", 1);

        }
        else if (eyecreamcnt == 2)
        {
            eyeCreamArrrow[1].SetActive(false);
            EyeAnim[1].SetActive(true);
            EyeAnim[1].Play("eyecream2", true);
            EyeUnderCream[1].SetActive(true);
            CurObj.transform.position = Pos;
            Invoke("stopcreamAnim2", 1);
            
        }
    }

    /// <summary>
    /// Expects the object name to hold the numeric id after the first '-', for example "tool-3"
    /// gives 3. A name without '-' or with no integer after it throws.
    /// </summary>
    public void BeginDrag(GameObject obj)
    {

        CurObj = obj;
        curDragId = int.Parse(CurObj.name.Split('-')[1]);
        if (curDragId == 0 || curDragId == 1 || curDragId == 2)
        {
            Brushes[curDragId].SetActive(false);
            CommonManager.IsErase = true;
        }
        if (curDragId == 3)
        {
            SettingsManager.Instance.PlayParticleSnd(7);
            // The shower particle depends on the stage: stages 0 to 2 use Particle[0], stage 3
            // uses Particle[2] and stage 4 uses Particle[3]. At stage 5 nothing plays.
            if (showerCount == 0 || showerCount == 1 || showerCount == 2)
            {
                Particle[0].Play();
            }
            else if (showerCount==4 || showerCount == 3)
            {
                Particle[showerCount-1].Play();
            }
            CommonManager.IsErase = true;
        }
        if (curDragId == 6)
        {
            // The first drag of the cream tool shows the first eye arrow; every later drag shows
            // the second.
            if (tempEyeCount == 0)
            {
                eyeCreamArrrow[0].SetActive(true);
                tempEyeCount++;
            }
            else if (tempEyeCount > 0)
            {
                eyeCreamArrrow[1].SetActive(true);
            }
        }
        // Items 8, 9 and 10 have arrows at slots 9, 10 and 11, so their own id would hide the
        // wrong arrow.
        if (curDragId == 8)
        {
            hand.HideHand();
            Arrows[9].SetActive(false);
        }
        else if (curDragId == 9)
        {
            Arrows[10].SetActive(false);
        }
        else if (curDragId == 10)
        {
            Arrows[11].SetActive(false);
        }
        else
        {
            Arrows[curDragId].SetActive(false);
        }
        // Saved after the id checks and read by EndDrag and disableObjects to put the tool back.
        Pos = CurObj.transform.position;
    }

    /// <summary>
    /// Called for each drag update. Every enabled branch moves its tool under the pointer and, when
    /// close enough to the target, changes alpha values or erase progress and refreshes the bar.
    /// </summary>
    public void Ondrag()
    {
        if (Oncheck[curDragId])
        {
            if (curDragId == 0)
            {
                loader.SetActive(true);
                // The depth of 100 places the pointer point 100 units in front of the main camera.
                // Brushes move runObj with the brush sprite and leave the table item where it is.
                runObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                runObj.SetSprite(BrushSpr[curDragId], 100);
                float distance = Vector3.Distance(runObj.transform.position, Creams[curDragId].transform.position);
                // HitVal is a world-space radius. Progress only advances while the brush is within
                // it of that cream, and EyeClose is shown meanwhile.
                if (distance < HitVal)
                {
                    EyeClose.SetActive(true);
                    LoaderBar2();
                }
                else
                {
                    EyeClose.SetActive(false);
                }

            }
            if (curDragId == 1)
            {
                loader.SetActive(true);
                runObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                runObj.SetSprite(BrushSpr[curDragId], 100);
                float distance = Vector3.Distance(runObj.transform.position, Creams[curDragId].transform.position);
                if (distance < HitVal)
                {
                    EyeClose.SetActive(true);
                    LoaderBar2();
                }
                else
                {
                    EyeClose.SetActive(false);
                }

            }
            if (curDragId == 2)
            {
                loader.SetActive(true);
                runObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                runObj.SetSprite(BrushSpr[curDragId], 100);
                float distance = Vector3.Distance(runObj.transform.position, Creams[curDragId].transform.position);
                if (distance < HitVal)
                {
                    EyeClose.SetActive(true);
                    Arrows[0].SetActive(false);
                    LoaderBar2();
                }
                else
                {
                    EyeClose.SetActive(false);
                }

            }
            if (curDragId == 3)
            {

                if (showerCount == 0)
                {

                    tempPimples.SetActive(false);
                    loader.SetActive(true);
                    CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                    
                    // The hit test uses ToolHit[1], a child marker of the tool, rather than the
                    // tool's centre.
                    float distance = Vector3.Distance(ToolHit[1].transform.position, Creams[showerCount].transform.position);
                    if (distance < HitVal)
                    {
                        EyeClose.SetActive(true);
                        // Stage 0 sets the dust alpha from the scaleVal of the previous hit.
                        // Stages 1 and 2 subtract creamVal on every hit instead.
                        dust[showerCount].setAlpha(1-scaleVal);
                        LoaderBar2();

                    }
                    else
                    {
                        EyeClose.SetActive(false);

                    }
                }
                else
                if (showerCount == 1)
                {

                    tempPimples.SetActive(false);
                    loader.SetActive(true);
                    CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                    float distance = Vector3.Distance(ToolHit[1].transform.position, Creams[showerCount].transform.position);
                    if (distance < HitVal)
                    {
                        EyeClose.SetActive(true);
                        
                        dust[showerCount].setAlpha(dust[showerCount].getAlpha() - creamVal);
                        LoaderBar2();

                    }
                    else
                    {
                        EyeClose.SetActive(false);

                    }
                }
                else
                if (showerCount == 2)
                {

                    tempPimples.SetActive(false);
                    loader.SetActive(true);
                    CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                    float distance = Vector3.Distance(ToolHit[1].transform.position, Creams[showerCount].transform.position);
                    if (distance < HitVal)
                    {
                        EyeClose.SetActive(true);

                        dust[showerCount].setAlpha(dust[showerCount].getAlpha() - creamVal);
                        LoaderBar2();

                    }
                    else
                    {
                        EyeClose.SetActive(false);

                    }
                }
                else
                if (showerCount == 3)
                {
                    loader.SetActive(true);
                    CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                    // The rinse fades FaceWash[0] and every eye-dust and under-eye layer by
                    // creamVal per frame, and progress is 1 minus the face-wash alpha: alpha 0.25
                    // gives a bar of 0.75. EyeUnderCream is indexed with the EyeBrowDust loop
                    // counter.
                    float distance = Vector3.Distance(ToolHit[3].transform.position, FaceWash[0].transform.position);
                    if (distance < HitVal)
                    {
                        EyeClose.SetActive(true);
                        for (int j = 0; j < EyeBrowDust.Length; j++)
                        {
                            EyeBrowDust[j].setAlpha(EyeBrowDust[j].getAlpha() - creamVal);
                            EyeUnderCream[j].setAlpha(EyeUnderCream[j].getAlpha() - creamVal);
                        }
                        FaceWash[0].setAlpha(FaceWash[0].getAlpha() - creamVal);
                        scaleVal = FaceWash[0].getAlpha();
                        scaleVal = 1 - scaleVal;
                        loaderbar();

                    }
                    else
                    {
                        EyeClose.SetActive(false);

                    }
                }
                else
                if (showerCount == 4)
                {
                    loader.SetActive(true);
                    CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                    float distance = Vector3.Distance(ToolHit[4].transform.position, GoldOnface[0].transform.position);
                    if (distance < HitVal)
                    {
                        EyeClose.SetActive(true);
                        LoaderBar2();
                    }
                    else
                    {
                        EyeClose.SetActive(false);
                    }

                }
            }
            if (curDragId == 4)
            {
                loader.SetActive(true);
                CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                // Every brow hair within HitVal that still has alpha is plucked in the same frame,
                // each playing the plucker animation and 10 particles.
                for (int i = 0; i < EyeBrowHair.Length; i++)
                {

                    float distancee = Vector3.Distance(ToolHit[2].transform.position, EyeBrowHair[i].transform.position);
                    if (EyeBrowHair[i].getAlpha() > 0 && distancee < HitVal)
                    {
                        pluckerAnim.SetActive(true);
                        pluckerAnim.GetComponent<Animator>().enabled = true;
                        Particle[1].Emit(10);
                        SettingsManager.Instance.PlayParticleSnd(8);
                        EyeBrowHair[i].setAlpha(EyeBrowHair[i].getAlpha() - creamVal);
                        // getAlpha is called on the whole array and divided by its length. With 4
                        // hairs, if it returns 2, scaleVal is 1 - 0.5 = 0.5.
                        scaleVal = EyeBrowHair.getAlpha()/EyeBrowHair.Length;
                        scaleVal = 1 - scaleVal;
                        loaderbar();

                    }
                }
            }
            if (curDragId == 5)
            {
                loader.SetActive(true);
                CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                // Pimples already at alpha 0 are skipped. Each hit removes 0.5 alpha, so a pimple
                // at alpha 1 needs two hits.
                for (int i = 0; i < Pimples.Length; i++)
                {
                    if (Pimples[i].getAlpha() > 0)
                    {
                        float diatance = Vector3.Distance(ToolHit[0].transform.position, Pimples[i].transform.position);
                        if (diatance < PimpleHitVal)
                        {
                            Pimples[i].setAlpha(Pimples[i].getAlpha() - .5f);
                            SettingsManager.Instance.DropSnd();
                            scaleVal = Pimples.getAlpha() / Pimples.Length;
                            scaleVal = 1 - scaleVal;
                            loaderbar();
                        }
                        
                    }
                }
            }
            // The cream tool only follows the pointer here; its effect happens on release in
            // EndDrag.
            if (curDragId == 6)
            {
                loader.SetActive(false);
                CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                
            }
            if (curDragId == 7)
            {
                loader.SetActive(true);
                runObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                runObj.SetSprite(tempSpr[1], 100);
                float distance = Vector3.Distance(runObj.transform.position, FaceWash[0].transform.position);
                if (distance < HitVal)
                {
                    EyeClose.SetActive(true);
                    SettingsManager.Instance.PlayParticleSnd(0);
                    // This tool adds alpha rather than removing it, so the FaceWash[0] alpha is
                    // the progress itself.
                    FaceWash[0].setAlpha(FaceWash[0].getAlpha() + creamVal);
                    scaleVal = FaceWash[0].getAlpha();
                    loaderbar();
                }
                else
                {
                    EyeClose.SetActive(false);
                }

            }
            if (curDragId == 8)
            {
                loader.SetActive(false);
                CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                CurObj.SetSprite(tempSpr[0], 100);

            }
            if (curDragId == 9)
            {
                CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
            }
            if (curDragId == 10)
            {
                CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
            }


        }
    }

    /// <summary>
    /// Returns the tool, stops sounds and particles, and for drop-type items (6, 8, 9, 10) checks
    /// whether it landed on its target. The last line always restores the start position, even for
    /// items just hidden.
    /// </summary>
    public void EndDrag()
    {
        
        // Id 7 is listed here and again below; it gets both the runObj reset and the sound stop.
        if (curDragId == 0 || curDragId == 1 || curDragId == 2 || curDragId == 7 )
            {
                runObj.transform.position = Pos;
                CommonManager.IsErase = false;
            print("hello");
        }
        if (curDragId == 3)
        {
            SettingsManager.Instance.StopSounds();
            // Stops the same particles started in BeginDrag. Stages 4 and 5 also stop Particle[2].
            if (showerCount == 0 || showerCount == 1 || showerCount == 2)
            {
                Particle[0].Stop();
            }
            else if(showerCount==3)
            {
                Particle[2].Stop();
            }
            else if (showerCount == 4 || showerCount == 5)
            {
                Particle[2].Stop();
                Particle[3].Stop();
            }
            CommonManager.IsErase = false;
        }
        if (curDragId == 4 || curDragId == 5 || curDragId == 7)
        {
            SettingsManager.Instance.StopSounds();
        }

            // The drop counts only within 3 world units of the eye-dust layer for the current eye,
            // a fixed radius unlike the HitVal used elsewhere.
            if (curDragId == 6)
        {
            if (eyecreamcnt == 1)
            {


                CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                float distance = Vector3.Distance(CurObj.transform.position, EyeBrowDust[0].transform.position);
                if (distance < 3)
                {
                    SettingsManager.Instance.DropSnd();
                    CurObj.SetActive(false);
                    creamAnim();
                }

            }
            else if (eyecreamcnt == 2)
            {
                CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                float distance = Vector3.Distance(CurObj.transform.position, EyeBrowDust[1].transform.position);
                if (distance < 3)
                {
                    SettingsManager.Instance.DropSnd();
                    CurObj.SetActive(false);
                    creamAnim();
                }
            }
        }
        // Dropping the gold item on the face shows the gold layer and closes the book.
        // disableObjects(10) with curDragId 8 unlocks item 10 and opens gate 9.
        if (curDragId == 8)
        {
            float distance = Vector3.Distance(CurObj.transform.position, GoldOnface[0].transform.position);
            if (distance < HitVal)
            {
                GoldOnface[0].SetActive(true);
                SettingsManager.Instance.DropSnd();
                goldBook.popUp(1, 0, 1);
                CurObj.SetActive(false);
                disableObjects(10);
            }
        }
        if (curDragId == 9)
        {
            float distance = Vector3.Distance(CurObj.transform.position, KiwiOnFace[0].transform.position);
            if (distance < HitVal)
            {
                SettingsManager.Instance.DropSnd();
                KiwiOnFace[0].SetActive(true);
                CurObj.SetActive(false);
                disableObjects(11);
            }
        }
        // The second kiwi slice starts the countdown; timer runs 0.5 s later and then every 0.05 s
        // until it cancels itself.
        if (curDragId == 10)
        {
            float distance = Vector3.Distance(CurObj.transform.position, KiwiOnFace[1].transform.position);
            if (distance < HitVal)
            {
                SettingsManager.Instance.DropSnd();
                KiwiOnFace[1].SetActive(true);
                CurObj.SetActive(false);
                timeDisp.SetActive(true);
                InvokeRepeating("timer", .5f, .05f);
            }
        }
        // This runs on every release, so a failed drop snaps the item back to where the drag
        // began.
        CurObj.transform.position = Pos;
    }
}
