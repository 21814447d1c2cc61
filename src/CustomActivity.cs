using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Chains the UnityEvents in Activity and fires OnActivityEnd once enough steps are marked done in
/// stepDone.
/// </summary>
public class CustomActivity : MonoBehaviour
{
    public string ActivityName;
    public GameObject[] Arrows, EnableObjs, dust, nextBtn;
    public UnityEvent[] Activity;
    public bool isReclickable;
    public UnityEvent OnActivityEnd;
    private int count;
    private bool[] stepDone;

    void Start()
    {
        ActivityCheck();
    }
    public void ActivityCheck()
    {
        if (ActivityName == "BathroomActivity")
        {
        }
        else if (ActivityName == "Music")
        {
        }
        // EnableObjs, Arrows, dust and stepDone are indexed together, so each must be at least as
        // long as EnableObjs; dust entries may be null. Finished steps are read from the saved
        // "1"/"0" string under ActivityName, which LoadActivity writes.
        stepDone = new bool[EnableObjs.Length].CheckLevels(ActivityName);
        count = 0;
        for (int i = 0; i < EnableObjs.Length; i++)
        {
            if (!stepDone[i])
            {
                EnableObjs[i].EnableDrag(true);
                Arrows[i].SetActive(true);
                if (dust[i] != null)
                {
                    dust[i].SetActive(true);
                }
            }
            else
            {
                count++;
                if (!isReclickable)
                {
                    EnableObjs[i].EnableDrag(false);
                }
                else
                {
                    EnableObjs[i].EnableDrag(true);
                }
                Arrows[i].SetActive(false);
                if (dust[i] != null)
                {
                    dust[i].SetActive(false);
                }
            }
        }
        // With 3 Activity entries, OnActivityEnd fires once 3 finished steps have been counted.
        if (count >= Activity.Length)
        {
            if (OnActivityEnd.GetPersistentEventCount() > 0)
                OnActivityEnd.Invoke();
        }

    }
    public void LoadActivity(int n)
    {
        if (Activity.Length > 0)
        {
            // n must be a valid index into Activity; only the non-empty check guards it. Step n is
            // saved as done, in a string with a place for every step.
            if (!PlayerPrefs.HasKey(ActivityName))
                CommonManager.AddLevels(ActivityName, Activity.Length);
            CommonManager.UpdateLevels(ActivityName, n);
            if (Activity[n].GetPersistentEventCount() > 0)
                Activity[n].Invoke();
        }
    }

    public void ShowNextBtn()
    {
        // StoryMode 0 (also the default when unset) shows nextBtn[0]; any other value shows
        // nextBtn[1], so both slots must be filled.
        if (PlayerPrefs.GetInt("StoryMode", 0) == 0)
        {
            nextBtn[0].SetActive(true);
        }
        else
        {
            nextBtn[1].SetActive(true);
        }
    }
}
