/*
 * Runs a timed sneaking game: pressing a student sends the girl hopping along that student's child
 * transforms, holding fills a loader bar, and each full bar adds 0.1 to LevelBar until 0.45
 * completes the level. An alarm cycle of AlrmTime, TeacherWakeUp, OpenEyeBlink and CloseEye hides
 * EyeBlink at random times; moving while it is hidden busts her, shrinks LevelBar and waits for
 * resetpos. IsAlarmStart keeps one cycle scheduled, isClick blocks new presses until she is back,
 * and timer counts down from 4:59 in half-second ticks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Exam2 : MonoBehaviour {

    public GameObject[] students, movepos;
    public GameObject Girl,Curobj,parentDummy,Repos,chairpos,parentDummy1;
    public GameObject LoadingObj,Loader,Bar,LevelBar,EyeBlink,AlarmImg,BustedPopup,TimeUpPop,Entrypopup,okBtn,PopUp,HAd;
    public Sprite GirlSprs,GirlSprs1;
    public bool isMove,isDefaultStart;
    Vector3 pos;
    bool isClick;
    bool IsBusted = false,IsAlarmStart=true,  IsTimeup = false;
    float scaleVal, BarScaleVal;
   public int count=0,val;
    public Sprite[] moveGirlSprs;

    /*PickDust*/
    public GameObject TempObj;



    /*Timer*/
    public UnityEngine.UI.Text timeDispTxt;
    public UnityEngine.Events.UnityEvent OnCompleteLevel;
    float sec = 59;
    float min = 4;

    float timeval,AlarmTime;

	// Use this for initialization
	void Start () {
        pos = Girl.transform.position;
         EyeBlink.SetActive(false);
        // okBtn appears through Exitpopup once the entry popup has sprung into place.
        Entrypopup.moveToEffect(movepos[0], movepos[1],iTween.EaseType.spring,1 ,gameObject, "Exitpopup");
        
	}

    void Exitpopup()
    {
        okBtn.SetActive(true);
    }

    public void startLevel()
    {
        timer();
        isDefaultStart = true;
        EyeBlink.SetActive(true);
        IsAlarmStart = false;
    }

    public void pointerdowm(GameObject obj)
    {
        if (!isClick&&!isMove&&!IsBusted)
        {
            isClick = true;
            Curobj = obj;
           // TempObj marks a point 30 pixels above the press, where the loader is shown once she
           // reaches the last hop.
           TempObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + 30, 100));
           
            // Student object names must parse as integers; the value indexes students and picks
            // the hop speed.
            val = int.Parse(obj.name);
            // Students 2, 3, 5 and 6 get shorter hop durations, 0.3 to 0.5 seconds, than the rest,
            // which get 0.5 to 0.8.
            if (val == 3 || val == 6 || val == 2 || val == 5)
                timeval = Random.Range(0.3f, 0.5f);
            else
                timeval = Random.Range(0.5f, 0.8f);
            Girl.SetSprite(GirlSprs);
            Girl.SetScale(1, 1, 1);
            isMove = true;
            // Pressing while EyeBlink is hidden busts her at once: no move starts and the popup
            // follows a second later.
            if (!EyeBlink.activeSelf)
            {
                print("EYEEEEEE");
                IsBusted = true;
                CancelInvoke("CloseEye");
                Invoke("ShowPopUp", 1);
                LoadingObj.SetActive(false);
                Girl.transform.position = pos;
                Girl.SetScale(1.35f, 1.35f, 1);
                Girl.transform.SetParent(Repos.transform);
                Girl.SetSprite(GirlSprs1);
                
            }
            else
            {
                GirlMove();
            }
        }

       
        
    }
    public void pointerUp()
    {
        if (isMove)
        {
            if (!IsBusted)
            {
                isMove = false;
                if (iTween.Count(Bar) > 0)
                {
                    print("Itween");
                    iTween.Stop(Bar);
                }
                // Each return hop takes 0.2 seconds, however fast she went out.
                timeval = 0.2f;
                CancelInvoke("Loadervisible");
                LoadingObj.SetActive(false);
                Bar.SetScale(0, 1, 1);
                scaleVal = 0;
                girlBack();
            }
            else
            {
                isMove = false;
                CancelInvoke("Loadervisible");
                LoadingObj.SetActive(false);
                Bar.SetScale(0, 1, 1);
                scaleVal = 0;
            }

        }
    }


    void TeacherWakeUp()
    {
        AlarmImg.SetActive(true);
        float time = Random.Range(1.5f, 2.5f);
        Invoke("OpenEyeBlink", time);
    }
    void OpenEyeBlink()
    {
        AlarmImg.SetActive(false);
        EyeBlink.SetActive(false);
        // Being on the move when the eyes open busts her; otherwise CloseEye ends the look after 1
        // to 1.5 seconds.
        if (isMove)
        {
            IsBusted = true;
            IsAlarmStart = true;
            Invoke("ShowPopUp", 1);
            CancelInvoke("Loadervisible");
            if (LoadingObj != null && iTween.Count(Bar)== 0)
            {
                iTween.Stop(Bar);
            }
            LoadingObj.SetActive(false);
            Bar.SetScale(0, 1, 1);
            scaleVal = 0;
            // Each bust takes 0.05 off LevelBar, but only while it is above 0.1.
            if (BarScaleVal > 0.1f)
            {
                BarScaleVal -= 0.05f;
                Bar.SetScale(0, 1, 1);
               LevelBar.transform.localScale = new Vector3(BarScaleVal, 1, 1); 
            }

        }
        else
        {
            float time = Random.Range(1f, 1.5f);
            CancelInvoke("CloseEye");
            Invoke("CloseEye", time);
        }
    }
    void ShowPopUp()
    {
        BustedPopup.SetActive(true);
    }
    void CloseEye()
    {
        // While she is caught, resetpos schedules the next wake-up, not this.
        if (IsAlarmStart && !IsBusted)
        {
            IsAlarmStart = false;
        }

        BustedPopup.SetActive(false);
        EyeBlink.SetActive(true);
        isClick = false;
    }

    void Update()
    {
        // AlrmTime sets IsAlarmStart itself, so this schedules one TeacherWakeUp until CloseEye or
        // resetpos clears the flag.
        if (!IsAlarmStart)
        {
            AlrmTime();
        }

        if (isMove)
        {
            if (IsBusted)
            {
                iTween.Stop();
            }
            if (count < (Curobj.transform.childCount - 1))
                Girl.SetSprite(moveGirlSprs[count]);

            if (LoadingObj.activeSelf)
            {
                // scaleVal grows 0.005 per frame, so a fill from 0 takes roughly 197 frames;
                // BarCheckLevel counts it once it passes 0.98, and the loader returns a second
                // later if she is still held.
                if (scaleVal <= 0.98f)
                {

                    scaleVal += 0.005f;

                    Bar.transform.localScale = new Vector3(scaleVal, 1, 1);
                    BarCheckLevel();
                }
                else
                {
                    scaleVal = 0;
                    if (LoadingObj != null && iTween.Count(Bar) > 0)
                    {
                        iTween.Stop(Bar);
                    }
                    LoadingObj.SetActive(false);
                    Bar.SetScale(0, 1, 1);

                    if (isMove)
                    {
                        Invoke("Loadervisible", 1f);
                    }


                }
            }



        }

        // min and sec are both 0 only in the half second after timer shows 0:1, before its last
        // call shows 0:0 and drops sec to -1, so this check must catch that window.
        if (min == 0f && sec == 0f && !IsTimeup)
        {
            print("TimeUp");
            IsTimeup = true;
            students.EnableDrag(false);
            IsAlarmStart = true;
            ShowTimeupPopUp();
        }
    }
    void Loadervisible()
    {
        LoadingObj.SetActive(true);
    }
    void girlBack()
    {
        // She returns to child count first, since a release can come mid-hop between child count
        // and count + 1.
        Girl.moveTo(Girl, students[val].transform.GetChild(count).gameObject, timeval, gameObject, "OnCompleteBack");
    }
    void GirlMove()
    {
        Girl.moveTo(Girl, students[val].transform.GetChild(count + 1).gameObject, timeval, gameObject, "OnComplete");
    }
    void OnComplete()
    {
        count++;
        // After the first hop she is reparented under parentDummy for students 0 to 3 and under
        // parentDummy1 for the rest.
        if (val < 4)
        {
            if (count == 1)
            {

                Girl.transform.SetParent(parentDummy.transform);
            }
        }
        else
        {
            if (count == 1)
            {
                Girl.transform.SetParent(parentDummy1.transform);
            }
        }
        print(count);
        // Example: with four children she hops to children 1, 2 and 3; count 3 then equals
        // childCount - 1, so the loader appears instead of another hop.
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
        // Count 0 restores Repos parenting and the 1.35 scale; count 1 reparents her to chairpos.
        if (count == 0)
        {
            Girl.SetScale(1.35f, 1.35f, 1);
            Girl.transform.SetParent(Repos.transform);
        }
        else if (count == 1)
        {
            Girl.transform.SetParent(chairpos.transform);
        }


        if (count >= 0)
        {
            Girl.SetSprite(moveGirlSprs[count]);
            girlBack();
        }
        // Count -1 means child 0 has been reached; presses are allowed again, and a hidden
        // EyeBlink gets its CloseEye.
        if (count == -1)
        {
            print("Last");
            isClick = false;
            Girl.SetSprite(GirlSprs1);
            count = 0;
            if (!EyeBlink.activeSelf)
            { 
            float time = Random.Range(1f, 1.5f);
            CancelInvoke("CloseEye");
            Invoke("CloseEye", time);
            }
            CancelInvoke("OnCompleteBack");
        }
    }
    void BarCheckLevel()
    {
        // From 0 with no busts, the fifth full bar makes BarScaleVal 0.5, past 0.45, which stops
        // the timer, locks the students and fires OnCompleteLevel.
        if (scaleVal >= 0.98f)
        {
            BarScaleVal +=0.1f;
            LevelBar.transform.localScale = new Vector3(BarScaleVal, 1, 1);
            if (BarScaleVal >= 0.45f)
            {
                isClick = true;
                isMove = false;
                CancelInvoke("timer");
                students.EnableDrag(false);
                IsAlarmStart = true;
                OnCompleteLevel.Invoke();
            }
        }
    }
    void ShowTimeupPopUp()
    {
        IsAlarmStart = true;
        TimeUpPop.SetActive(true);
    }

    void timer()
    {
        // sec rolls over at 0, so 1:0 becomes 0:59; the display is unpadded, showing 4:59 and
        // later 4:9.
        if (sec == 0 && min > 0)
        {
            min--;
            sec = 59;
        }
        if (min == 0)
        {
            if (sec == 0)
            {
                print("TimerStop");
                CancelInvoke("timer");
            }
            else
            {
                Invoke("timer", .5f);
            }
        }
        string timer = min + ":" + sec;
        timeDispTxt.text = timer;
        sec--;
         if(min>0)
        Invoke("timer", .5f);
        
    }
    public void resetTimer()
    {
        IsAlarmStart = false;
        IsTimeup = false;
        students.EnableDrag(true);
        sec=59;
        min=4;
        timer();
    }
    void AlrmTime()
    {
        IsAlarmStart = true;
        AlarmTime = Random.Range(4f, 8f);
        print("AlarmTime---->"+AlarmTime);
        Invoke("TeacherWakeUp", AlarmTime);
    }

    /// <summary>
    /// Clears every flag, including IsAlarmStart so Update restarts the alarm cycle, and puts the
    /// girl back at her starting position, parent, sprite and scale.
    /// </summary>
    public void resetpos()
    {
        Girl.transform.position = pos;
        isClick = false;
        isMove = false;
        IsAlarmStart = false;
        IsBusted = false;
        EyeBlink.SetActive(true);
        LoadingObj.SetActive(false);
        Bar.SetScale(0, 1, 1);
        scaleVal = 0;
        Girl.SetScale(1.35f, 1.35f, 1);
        Girl.transform.SetParent(Repos.transform);
        Girl.SetSprite(GirlSprs1);
        count = 0;
    }
    public void levelComepleted()
    {
        PopUp.SetActive(true);
        if (HAd != null)
            HAd.SetActive(true);
    }
}
