/*
 * Runs a sneak-past-the-teacher round. Pressing on a numbered object walks Girl step by step
 * through the child waypoints of students[val]. At the last waypoint a loading bar fills each
 * frame, and every full bar adds 0.25 to LevelBar until it reaches 0.7 and the level ends. A timed
 * cycle (AlrmTime, TeacherWakeUp, OpenEyeBlink, CloseEye) hides EyeBlink for a while, and pressing
 * or still being out while it is hidden sets IsBusted. Releasing walks her back in reverse.
 * IsAlarmStart is a shared latch: clearing it makes the next Update schedule a fresh alarm, and
 * setting it stops that.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class Exam1 : MonoBehaviour
{
    public GameObject[] students;
    public GameObject[] movepos;
    public GameObject Girl, Curobj, parentDummy, Repos, chairpos, parentDummy1, LoadingObj, Loader, Bar, LevelBar, EyeBlink, AlarmImg, BustedPopup, Entrypopup, okBtn, HAd, PopUp, GirlPosObj, DoneBtn;
    public Sprite GirlSprs, GirlSprs1;
    public bool isMove = false, isDefaultStart = false;
    public int count, val;
    public Sprite[] moveGirlSprs;
    public GameObject TempObj;
    public Text timeDispTxt;
    /// <summary>
    /// isClick blocks a new press until the return walk ends or CloseEye runs; levelEnd freezes
    /// Update and changes what pointerUp does.
    /// </summary>
    bool isClick, IsBusted, levelEnd;
    /// <summary>
    /// scaleVal is the fill of the per-run loading Bar, from 0 to about 0.98; BarScaleVal is the
    /// accumulated LevelBar width.
    /// </summary>
    float scaleVal, BarScaleVal;
    public UnityEvent OnCompleteLevel;
    bool IsAlarmStart = true;
    /// <summary>
    /// sec and min hold the countdown shown by timer, starting at 2:20; timeval is the seconds per
    /// waypoint step passed to moveTo.
    /// </summary>
    float sec = 20, min = 2, timeval, AlarmTime;
    Vector3 pos, GirlPos;
    /// <summary>
    /// MoveParent and MoveIndex record Girl's parent and sibling slot at press time so she can be
    /// put back exactly; they are only assigned in pointerdowm.
    /// </summary>
    GameObject MoveParent;
    int MoveIndex;
    void Start()
    {
        pos = Girl.transform.position;
        EyeBlink.SetActive(false);
        timer();
        // The popup springs from movepos[0] to movepos[1] over one second, and Exitpopup, named as
        // the callback, reveals okBtn.
        Entrypopup.moveToEffect(movepos[0], movepos[1], iTween.EaseType.spring, 1.0f, this.gameObject, "Exitpopup");
    }
    void Exitpopup()
    {
        okBtn.SetActive(true);
    }
    public void startLevel()
    {
        isDefaultStart = true;
        EyeBlink.SetActive(true);
        // Clearing IsAlarmStart lets the next Update call AlrmTime, starting the first teacher
        // cycle.
        IsAlarmStart = false;
    }
    public void pointerdowm(GameObject obj)
    {
        // A press only counts once the level has started, with no walk or earlier click pending
        // and the player not already busted.
        if (!isClick && !isMove && !IsBusted && isDefaultStart)
        {

            isClick = true;
            Curobj = obj;
            // TempObj marks where the loader will appear: 30 pixels above the pointer, 100 units
            // in front of the main camera.
            TempObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + 30, 100.0f));
            // The pressed object's name must be an integer index into students, since int.Parse
            // throws on anything else.
            val = int.Parse(obj.name);

            // Routes 2, 3, 5 and 6 take 0.3 to 0.5 s per step, and the rest take 0.5 to 0.8 s.
            if (val == 3 || val == 6 || val == 2 || val == 5)

                timeval = Random.Range(0.3f, 0.5f);
            else
                timeval = Random.Range(0.5f, 0.8f);
            Girl.SetSprite(GirlSprs);
            Girl.SetScale(1f, 1f, 0.5f);
            isMove = true;
            MoveParent = Girl.transform.parent.gameObject;
            MoveIndex = Girl.transform.GetSiblingIndex();
            GirlPos = GirlPosObj.transform.position;
            // A hidden EyeBlink means the teacher is watching, so pressing now is caught at once
            // and Girl goes back to pos under Repos instead of walking.
            if (!EyeBlink.activeSelf)
            {
                print("EYEEEEEE");
                IsBusted = true;
                IsAlarmStart = true;
                CancelInvoke("CloseEye");
                ShowPopUp();
                LoadingObj.SetActive(false);
                Girl.transform.position = pos;
                Girl.SetScale(1.35f, 1.35f, 1.0f);
                Girl.transform.SetParent(Repos.transform);
                Girl.SetSprite(GirlSprs1);
                return;
            }
            GirlMove();
        }
    }
    public void pointerUp()
    {
        if (!levelEnd)
        {
            if (isMove)
            {

                // Released while busted: nothing walks back, and only the loader is cleared.
                if (IsBusted)
                {
                    isMove = false;
                    CancelInvoke("Loadervisible");
                    LoadingObj.SetActive(false);
                    Bar.SetScale(0, 1, 1);
                    scaleVal = 0;
                }
                else
                {
                    isMove = false;
                    if (iTween.Count(Bar) > 0)
                    {
                        print("Itween");
                        iTween.Stop(Bar);
                    }
                    // 0.2 s per step makes the walk back faster than the walk out.
                    timeval = 0.2f;
                    CancelInvoke("Loadervisible");
                    LoadingObj.SetActive(false);
                    Bar.SetScale(0, 1, 1);
                    scaleVal = 0;
                    iTween.Stop(Girl);
                    girlBack();
                }

            }
        }
        else
        {
            // After the level ends, releasing cancels any pending eye close and keeps IsAlarmStart
            // set, so no new alarm is scheduled.
            CancelInvoke("CloseEye");
            IsAlarmStart = true;
        }
    }
    void TeacherWakeUp()
    {
        AlarmImg.SetActive(true);
        // The alarm image warns for 1.5 to 2.5 s before the eyes open.
        float time = Random.Range(1.5f, 2.5f);
        Invoke("OpenEyeBlink", time);
    }

    void OpenEyeBlink()
    {
        AlarmImg.SetActive(false);
        EyeBlink.SetActive(false);
        // Eyes opening while Girl is still out counts as busted, and the popup follows one second
        // later.
        if (isMove)
        {
            //Girl already moved
            IsBusted = true;
            IsAlarmStart = true;
            Invoke("ShowPopUp", 1f);
            CancelInvoke("Loadervisible");
            if (LoadingObj != null)
            {

                if (iTween.Count(Bar) > 0)
                {
                    iTween.Stop(Bar);

                }
            }
            LoadingObj.SetActive(false);
            Bar.SetScale(0, 1, 1);
            scaleVal = 0;

            // LevelBar shrinks by 0.1 per bust, but only while above 0.1, so 0.5 drops to 0.4 and
            // 0.05 stays.
            if (BarScaleVal > 0.1f)
            {
                BarScaleVal -= 0.1f;
                Bar.SetScale(0, 1, 1);
                LevelBar.transform.localScale = new Vector3(BarScaleVal, 1, 1);// level bar goes back after busted
            }
            return;
        }
        if (levelEnd)
        {
            return;
        }
        // Not caught: the eyes stay open 1 to 1.5 s, then CloseEye runs.
        float time = Random.Range(1.0f, 1.5f);
        CancelInvoke("CloseEye");
        Invoke("CloseEye", time);
    }

    void ShowPopUp()
    {
        BustedPopup.SetActive(true);
    }

    void CloseEye()
    {
        // Clearing the latch here restarts the alarm cycle through Update; when busted it stays
        // set, so no alarm runs until resetpos.
        if (IsAlarmStart && !IsBusted)
        {
            IsAlarmStart = false;
        }
        //Girl had not moved
        EyeBlink.SetActive(true);
        isClick = false;
    }
    void Update()
    {
        {
            if (levelEnd)
            {
                return;
            }

            if (!IsAlarmStart)
            {
                IsAlarmStart = true;
                print("--------------------Call ---------------------------update");
                AlrmTime();
            }

            if (isMove)
            {
                if (IsBusted)
                {
                    iTween.Stop();
                }
                // The walking sprite is picked by count until the final waypoint.
                if (count < Curobj.transform.childCount - 1)
                {
                    Girl.SetSprite(moveGirlSprs[count]);
                }

                if (LoadingObj.activeSelf)
                {
                    // The bar grows 0.005 per frame, so one fill takes roughly 196 frames, and
                    // BarCheckLevel runs after each growth step.
                    if (scaleVal <= 0.98f)
                    {
                        scaleVal += 0.005f;
                        Bar.transform.localScale = new Vector3(scaleVal, 1, 1);
                        BarCheckLevel();
                    }
                    else
                    {
                        print("----------------else-------------");
                        // Once full, the bar is emptied and the loader hidden, then shown again a
                        // second later if Girl is still holding, which starts the next fill.
                        scaleVal = 0;
                        if (LoadingObj != null)
                        {

                            if (iTween.Count(Bar) > 0)
                            {
                                iTween.Stop(Bar);

                            }
                        }
                        LoadingObj.SetActive(false);
                        Bar.SetScale(0, 1, 1);
                        if (isMove)
                            Invoke("Loadervisible", 1f);
                    }
                }

            }
        }
    }
    void Loadervisible()
    {
        LoadingObj.SetActive(true);
    }
    void girlBack()
    {
        // Steps to waypoint count, her current one at first, so the first return step ends in
        // place and OnCompleteBack then counts down.
        Girl.moveTo(Girl, students[val].transform.GetChild(count).gameObject, timeval, this.gameObject, "OnCompleteBack");
    }
    void GirlMove()
    {
        // Steps to the next waypoint; OnComplete, the named callback, advances count and chains
        // the next step.
        Girl.moveTo(Girl, students[val].transform.GetChild(count + 1).gameObject, timeval, this.gameObject, "OnComplete");

    }
    void OnComplete()
    {
        count++;
        // On the first arrival Girl is reparented: routes 0 to 3 go under parentDummy and higher
        // ones under parentDummy1.
        if (val < 4)
        {
            if (count == 1)
            {
                Girl.transform.SetParent(parentDummy.transform);
            }
        }
        else if (count == 1)
        {
            Girl.transform.SetParent(parentDummy1.transform);
        }
        print(count);
        // Example: a Curobj with 4 children gives steps to waypoints 1, 2 and 3, and at count 3
        // the loader appears at TempObj; students[val] needs at least as many children as Curobj.
        if (count < Curobj.transform.childCount - 1)
        {
            GirlMove();
        }
        else
        {
            LoadingObj.SetPositionAndVisible(TempObj, true);
        }
    }
    void OnCompleteBack()
    {
        count--;
        // Reparenting mirrors the walk out: under chairpos at waypoint 1, and under Repos at full
        // scale at waypoint 0.
        if (count == 0)
        {

            Girl.SetScale(1.35f, 1.35f, 1.0f);
            if (count == -1)
            {
                Girl.transform.SetParent(MoveParent.transform);
                Girl.transform.SetSiblingIndex(MoveIndex);
                Girl.transform.position = GirlPos;
            }
            else
            {
                Girl.transform.SetParent(Repos.transform);
            }
        }
        else if (count == 1)
        {
            Girl.transform.SetParent(chairpos.transform);
        }
        // While count is 0 or more, the sprite is set and another step back is taken; at -1 the
        // walk is over.
        if (count >= 0)
        {
            Girl.SetSprite(moveGirlSprs[count]);
            girlBack();
        }
        // Finishing the return restores Girl's original parent, sibling slot and position, frees
        // isClick and, if the eyes are open, schedules them to close.
        if (count == -1)
        {
            print("Last");
            isClick = false;
            Girl.SetSprite(GirlSprs1);
            count = 0;
            Girl.transform.SetParent(MoveParent.transform);
            Girl.transform.SetSiblingIndex(MoveIndex);
            Girl.transform.position = GirlPos;
            if (!EyeBlink.activeSelf)
            {
                float time = Random.Range(1.0f, 1.5f);
                CancelInvoke("CloseEye");
                Invoke("CloseEye", time);

            }
            CancelInvoke("OnCompleteBack");
        }
    }
    void BarCheckLevel()
    {
        if (scaleVal >= 0.98f)
        {
            // Each full bar adds 0.25, so without busts the third fill reaches 0.75 and passes
            // 0.7; after a bust at 0.5, the bar at 0.4 needs two more fills (0.65, 0.9).
            BarScaleVal += 0.25f;
            LevelBar.transform.localScale = new Vector3(BarScaleVal, 1, 1);
            if (BarScaleVal >= 0.7f)
            {
                iTween.Stop(Girl);
                iTween.Stop(LevelBar);
                iTween.Stop(Bar);
                // Ending sets levelEnd so Update stops, locks clicks, disables dragging on
                // students and raises OnCompleteLevel.
                levelEnd = true;
                isClick = true;
                students.EnableDrag(false);
                IsAlarmStart = true;
                OnCompleteLevel.Invoke();
                LoadingObj.SetActive(false);
                return;
            }
        }
    }
    void timer()
    {
        // Each call, every 0.5 s, lowers sec by one and borrows a minute when sec hits 0; the text
        // is not zero-padded, so the last minute ends at 0:0.
        if (sec == 0 && min > 0)
        {
            min--; sec = 59;
        }
        // In the last minute the min > 0 reschedule no longer applies, so this branch keeps
        // ticking until sec reaches 0.
        if (min == 0)
        {
            if (sec == 0)
            {
                print("TimerStop");
                CancelInvoke("timer");
            }
            else
            {
                Invoke("timer", 0.5f);
            }
        }
        timeDispTxt.text = min + ":" + sec;
        sec--;
        if (min > 0)
        {
            Invoke("timer", 0.5f);
        }
    }
    void AlrmTime()
    {
        // The next alarm is 5 to 10 s away.
        AlarmTime = UnityEngine.Random.Range(5f, 10f);
        print("AlarmTime---->" + AlarmTime);
        Invoke("TeacherWakeUp", AlarmTime);
    }

    public void resetpos()
    {
        // Restores the pre-press state after a bust, and clearing IsAlarmStart and IsBusted
        // restarts the alarm cycle; it needs a prior press, since MoveParent is only set in
        // pointerdowm.
        Girl.transform.position = pos;
        isClick = false;
        isMove = false;
        IsAlarmStart = false;
        IsBusted = false;

        EyeBlink.SetActive(true);
        LoadingObj.SetActive(false);
        Bar.SetScale(0, 1, 1);
        scaleVal = 0;
        Girl.SetScale(1.35f, 1.35f, 1.0f);
        Girl.transform.SetParent(MoveParent.transform);
        Girl.transform.SetSiblingIndex(MoveIndex);
        Girl.transform.position = GirlPos;
        print("reserpo------------------------------------------");

        Girl.SetSprite(GirlSprs1);
        print("reserpo-------------///////////////////-----------------------------");

        count = 0;
    }
    public void levelComepleted()
    {
        // CancelInvoke with no name drops every pending Invoke on this component, including the
        // timer and the alarm cycle.
        CancelInvoke();
        iTween.Stop(Girl);
        iTween.Stop(LevelBar);
        iTween.Stop(Bar);
        IsAlarmStart = true;
        levelEnd = true;
        Girl.SetActive(false);
        // DoneBtn's CanvasGroup is made interactive and able to receive raycasts, while HAd is
        // optional.
        DoneBtn.GetComponent<CanvasGroup>().blocksRaycasts = true;
        DoneBtn.GetComponent<CanvasGroup>().interactable = true;
        PopUp.SetActive(true);
        if (HAd != null)
        {
            HAd.SetActive(true);
        }
    }
}
