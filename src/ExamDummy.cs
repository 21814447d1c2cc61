/*
 * Runs a walk-and-hold minigame. Entrypopup slides in first, and startupLevel must run before a
 * press does anything. A press on a student group sends Girl along that group's child waypoints
 * one hop at a time, with count as the shared waypoint index. While the press is held at the last
 * waypoint, a loader bar refills again and again, and each full fill adds a quarter to LevelBar.
 * Releasing early walks her back through the same waypoints and restores her parent, sibling index
 * and position. Filling LevelBar ends the level.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.Events;

public class ExamDummy : MonoBehaviour
{
    public GameObject[] students, movepos;
    public GameObject Girl, Curobj, parentDummy, Repos, chairpos, parentDummy1;
    public GameObject LoadingObj;
    public GameObject Loader;
    public GameObject Bar;
    public GameObject LevelBar;
    public bool isMove;
    private bool isClick;
    private Vector3 pos;
    public bool isDefaultStart;
    public GameObject Entrypopup, EyeBlink, okBtn;
    public GameObject HAd, PopUp;
    public GameObject GirlPosObj;
    private Vector3 GirlPos;
    public GameObject DoneBtn;

    private GameObject MoveParent;
    public int count;
    private int MoveIndex;
    private bool IsLeveBar;
    private bool levelEnd;
    public int val;
    private float scaleVal;
    private float BarScaleVal;
    public Sprite GirlSprs, GirlSprs1;
    public Sprite[] moveGirlSprs;
    public GameObject TempObj;
    public UnityEvent OnCompleteLevel;
    void Start()
    {
        pos = Girl.transform.position;
        EyeBlink.SetActive(false);
        Entrypopup.moveToEffect(movepos[0], movepos[1], iTween.EaseType.spring, 1f, this.gameObject, "Exitpopup");
    }
    /// <summary>
    /// Named as the finish callback of the Entrypopup move in Start, so the OK button and dragging
    /// only appear once the popup has arrived.
    /// </summary>
    void Exitpopup()
    {
        okBtn.SetActive(true);
        Entrypopup.EnableDrag(true);
    }
    public void startupLevel()
    {
        isDefaultStart = true;
        EyeBlink.SetActive(true);
    }
    public void pointerdowm(GameObject obj)
    {
        if (!isClick)
        {
            if (isDefaultStart)
            {
                isClick = true;
                Curobj = obj;
                // Parks TempObj 30 pixels above the pointer at depth 100. OnComplete later shows
                // the loader at this spot.
                TempObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + 30f, 100));

                // The pressed object's name must parse as an integer. It indexes students and
                // picks the parent branch (below 3 or not) in OnComplete and OnCompleteBack.
                val = int.Parse(obj.name.ToString());
                Girl.SetSprite(GirlSprs, 100, true);
                Girl.SetScale(1f, 1f, 1f);
                isMove = true;
                print(Curobj.transform.childCount);

                // Saves the original parent, sibling index and position so OnCompleteBack can put
                // Girl back exactly where she started when count reaches -1.
                MoveParent = Girl.transform.parent.gameObject;
                print("---------------------------------------- :" + MoveParent.name);
                MoveIndex = Girl.transform.GetSiblingIndex();
                GirlPos = GirlPosObj.transform.position;
                GirlMove();
            }
        }

    }
    public void pointerUp()
    {
        // After the level has ended, a release is handled only if LevelBar filled. In that case it
        // goes to the second branch.
        if (levelEnd == false || IsLeveBar == true)
        {
            if (isMove == true && IsLeveBar == false)
            {
                print("-------------------------Call pointer up-------");
                isMove = false;
                // Drops a pending reshow of the loader so it cannot reappear after the finger is
                // lifted.
                CancelInvoke("Loadervisible");
                scaleVal = 0;
                Bar.transform.localScale = new Vector3(0f, 1f, 1f);
                LoadingObj.SetActive(false);
                iTween.Stop(Girl);
                girlBack();
            }
            else if (IsLeveBar == true)
            {
                // Reached once LevelBar is full. Girl snaps to her saved spot under Repos instead
                // of walking back.
                print("-------------------------Call pointer up Else-------");
                CancelInvoke("Loadervisible");
                Girl.transform.position = GirlPos;
                Girl.SetSprite(GirlSprs1, 100, true);
                Girl.SetScale(1.35f, 1.35f, 1f);
                iTween.Stop(Girl);
                Girl.transform.SetParent(Repos.transform);
            }
        }
    }
    void Update()
    {
        if (levelEnd == false)
        {
            if (isMove)
            {

                // Shows the sprite for the current hop while walking. The last waypoint index gets
                // no walking sprite.
                if (count < Curobj.transform.childCount - 1)
                {
                    Girl.SetSprite(moveGirlSprs[count], 100, true);

                }
                if (LoadingObj.activeSelf == true)
                {

                    // Adds 0.005 per frame, so from 0 the bar passes 0.98 after about 197 frames.
                    // BarCheckLevel sees that final value on the same frame.
                    if (scaleVal <= 0.98f)
                    {
                        scaleVal += 0.005f;
                        print("Comeee");
                        Bar.transform.localScale = new Vector3(scaleVal, 1f, 1f);
                        BarCheckLevel();

                    }
                    else
                    {
                        // After a full fill the loader is hidden and reset, and it comes back one
                        // second later only if Girl is still held in place.
                        scaleVal = 0f;
                        Bar.SetScale(0f, 1f, 1f);
                        Bar.transform.localScale = new Vector3(0f, 1f, 1f);
                        LoadingObj.SetActive(false);
                        if (isMove == true)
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
        // The negative x scale mirrors Girl so she faces back along the path.
        Girl.SetScale(-1f, 1f, 1f);
        // Targets waypoint count of the selected group. OnCompleteBack lowers count and calls this
        // again, so she retraces the path one hop per move.
        Girl.moveTo(Girl, students[val].transform.GetChild(count).gameObject, .5f, this.gameObject, "OnCompleteBack");
    }
    void GirlMove()
    {
        // Targets the next waypoint, count + 1. OnComplete is named as the finish callback, which
        // raises count and chains the next hop.
        Girl.moveTo(Girl, students[val].transform.GetChild(count + 1).gameObject, .5f, this.gameObject, "OnComplete");
    }


    void OnComplete()
    {
        count++;
        if (val < 3)
        {
            // On the first hop Girl is reparented. Groups 0 to 2 use parentDummy and the others
            // use parentDummy1.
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
        print("--------------------------" + count);
        print("++++++++++++++++++++++" + Curobj.transform.childCount);
        // Keeps hopping until count reaches Curobj's child count minus one. At that point the
        // loader bar is shown at TempObj and Update starts filling it.
        if (count < Curobj.transform.childCount - 1)
        {
            print("-------------------if----------------------");
            GirlMove();
        }
        else
        {
            print("-------------------Else----------------------");
            Bar.transform.localScale = new Vector3(0f, 1f, 1f);
            LoadingObj.SetPositionAndVisible(TempObj, true);



        }

    }
    void OnCompleteBack()
    {
        // Each finished backward hop lowers count. The checks below move Girl between parents per
        // step and differ between groups below 3 and the rest.
        count--;
        if (val < 3)
        {
            if (count == 2)
            {
                Girl.transform.SetParent(chairpos.transform);
            }
            else
            {
                Girl.SetScale(1.35f, 1.35f, 1f);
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
        }
        else
        {
            if (count == 1)
            {
                Girl.transform.SetParent(chairpos.transform);
            }
            else
            if (count == 0)
            {
                Girl.SetScale(1.35f, 1.35f, 1f);
                Girl.transform.SetParent(Repos.transform);
            }

        }
        // While count is still 0 or more, another backward hop is queued. Moving to waypoint 0 and
        // decrementing brings count to -1.
        if (count >= 0)
        {
            Girl.SetSprite(moveGirlSprs[count], 100, true);
            girlBack();
        }

        if (count == -1)
        {
            isClick = false;
            Girl.SetSprite(GirlSprs1, 100, true);
            Girl.SetScale(1.35f, 1.35f, 1f);
            // Resets count and isClick so the next press starts again from the first waypoint.
            // CancelInvoke() clears every pending Invoke on this behaviour.
            count = 0;
            Girl.transform.SetParent(MoveParent.transform);
            Girl.transform.SetSiblingIndex(MoveIndex);
            Girl.transform.position = GirlPos;
            CancelInvoke();
        }

    }
    void BarCheckLevel()
    {
        if (scaleVal >= 0.98f)
        {
            // Each completed fill adds 0.25, so LevelBar goes 0.25, 0.5, 0.75, 1.0. The fourth
            // fill passes 0.98 and ends the level.
            BarScaleVal += 0.25f;
            LevelBar.transform.localScale = new Vector3(BarScaleVal, 1f, 1f);
            if (BarScaleVal >= 0.98f)
            {
                // Setting these flags keeps later presses and Update from moving Girl or reopening
                // the loader.
                levelEnd = true;
                IsLeveBar = true;
                isClick = true;
                isMove = true;
                iTween.Stop(Girl);
                iTween.Stop(LevelBar);
                iTween.Stop(Bar);
                LoadingObj.SetActive(false);
                // Disables dragging on all student groups, raises OnCompleteLevel and adds 10
                // coins through the top panel.
                students.EnableDrag(false);
                OnCompleteLevel.Invoke();
                TopPanelTailor.instance.addCoins(10);
            }
        }
    }
    public void levelComepleted()
    {        print("Call  :ssssssssssssssssssssssssssssssssssss");
        levelEnd = true;
        iTween.Stop(Girl);
        iTween.Stop(LevelBar);
        iTween.Stop(Bar);
        Girl.SetActive(false);
        // Makes the Done button clickable through its CanvasGroup. The optional HAd object is
        // shown only when assigned.
        DoneBtn.GetComponent<CanvasGroup>().blocksRaycasts = true;
        DoneBtn.GetComponent<CanvasGroup>().interactable = true;
        PopUp.SetActive(true);
        if (HAd != null)
            HAd.SetActive(true);
    }
}
