/*
 * Unlocks reward objects by rewarded video rather than coins, keeping the same kind of PlayerPrefs
 * string under rewardName, with one character per object and '1' for unlocked. Start builds or
 * reuses the buttons, pads the string and can apply it through checkReward. A button's
 * rewardAdClick records which reward was chosen and starts a video through RewardAdsManager.
 * videoEndedSuccessfully or onVideoComplete then frees the object, saves the string unless
 * repeatButton is set and raises OnComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class RewardManager : MonoBehaviour {
    public static RewardManager instance;
    public GameObject[] rewardBtns;
    public GameObject[] rewardObjs;
    public GameObject curRewardBtn;
    public GameObject adPop1;
    public GameObject adPop2;
    public GameObject RewardBtnD;
    public ParticleSystem rewardPart;
    public string rewardName;
    public string rewardDefault;

    public bool isTesting;
    public bool resetAll;
    public bool rewardOnStart;
    public bool alignWithObj;
    public bool ObjIsButton;
    public bool DontHideButton;
    public bool repeatButton;


    public Rect BtnOffset;
    public UnityEvent OnComplete;

    private int rewardLength;
    private int curRewardId;
    private int sInd;
    private bool isAvailable;
    private string[] levelsComplete;
    
	void Start ()
    {
        // instance is set before the GAME_UNLOCK check, so it points at this component even when
        // it switches itself off.
        instance = this;
        if(PlayerPrefs.GetInt("GAME_UNLOCK", 0) == 1)
        {
            this.gameObject.SetActive(false);
            return;
        }
        rewardLength = rewardObjs.Length;
        rewardBtns = new GameObject[rewardLength];
        // With ObjIsButton the reward objects themselves act as buttons, so no copies of
        // RewardBtnD are made and checkReward leaves their drag state alone.
        if (ObjIsButton)
        {
            for (int i = 0; i < rewardLength; i++)
            {
                rewardBtns[i] = rewardObjs[i];
            }
        }
        else
        {
            for (int i = 0; i < rewardLength; i++)
            {
                GameObject gm = CommonManager.CreateGameObject(RewardBtnD,RewardBtnD.GetSprite(),
                    RewardBtnD.GetPosition(), transform,100f);
                rewardBtns[i] = gm;
            }
        }

        rewardDefault = string.Empty;
        for (int i = 0; i < rewardLength; i++)
        {
            rewardDefault += "0";
            // rewardAdClick splits this name on '-' to find the reward, e.g. "RewardBtn-3" gives
            // 3.
            rewardBtns[i].name = "RewardBtn-" + i;
            if (alignWithObj)
            {
                rewardBtns[i].transform.SetParent(rewardObjs[i].transform.parent.transform);
                rewardBtns[i].SetPosition(rewardObjs[i]);
                Vector3 pos = rewardBtns[i].GetPosition();
                rewardBtns[i].SetPosition(pos.x + BtnOffset.x, pos.y + BtnOffset.y, pos.z);
                
            }
        }

        levelsComplete = new string[rewardLength];
        if (resetAll)
        {
            // Only this manager's key is removed, so every reward starts locked after the padding
            // below.
            PlayerPrefs.DeleteKey(rewardName);
        }
        if (isTesting)
        {
            isAvailable = true;
        }
        if (PlayerPrefs.GetString(rewardName).Length < rewardDefault.Length)
        {
            PlayerPrefs.SetString(rewardName, PlayerPrefs.GetString(rewardName).PadRight(rewardDefault.Length, '0'));
        }
        

        if (rewardOnStart) {
            checkReward();
        }
        RewardBtnD.SetActive(false);
	
	}

    void checkReward() {
        string curRewardStr = PlayerPrefs.GetString(rewardName);
        if (isTesting) {
            Debug.Log("Start Check: " + curRewardStr);
        }
		for (int i = 0; i < levelsComplete.Length; i++)
        {
             // Start has padded the saved string to at least one character per reward object.
             levelsComplete[i] = curRewardStr[i].ToString();

        }
        
        for (int i = 0; i < levelsComplete.Length; i++)
        {
            if (levelsComplete[i] == "1")
            {
            
                // With DontHideButton, buttons stay as they are for unlocked and locked rewards
                // alike.
                if(DontHideButton==false){
					rewardBtns[i].SetActive(false);
			
				}
				if(ObjIsButton==false){
                   rewardObjs[i].EnableDrag(true);
				}
            }
            else
            {
                if (DontHideButton == false)
                {
                    rewardBtns[i].SetActive(true);
                }
                if (ObjIsButton == false)
                {
                    rewardObjs[i].EnableDrag(false);
                }
            }
        }
    }

    //reward ads click
    public void rewardAdClick(GameObject rew)
    {
        string[] sInfo = rew.name.Split('-');
        curRewardId = int.Parse(sInfo[1]);
        curRewardBtn = rew;
        RewardAdsManager.Instance.RewardVideoPlay();
    }

    public void videoEndedSuccessfully()
    {

        // Removes itself from OnVideoComplete so one finished video unlocks only once;
        // onVideoComplete does not use its string argument.
        RewardAdsManager.Instance.OnVideoComplete -= videoEndedSuccessfully;
        onVideoComplete("hi");
    }
    

    public void onVideoComplete(string tag)
    {
        rewardPart.gameObject.SetPosition(curRewardBtn);
        rewardPart.Play();
        rewardObjs[curRewardId].EnableDrag(true);
        levelsComplete[curRewardId]="1";
        string curLevelsComplete = string.Empty;
		
        for (int i = 0; i < levelsComplete.Length; i++)
        {
            // Entries that checkReward never filled are null, so the saved character at the same
            // place is used instead; this relies on Start having padded the saved string.
            curLevelsComplete += levelsComplete[i] ?? PlayerPrefs.GetString(rewardName)[i].ToString();
        }
		// With repeatButton the unlock is not saved and the button is not hidden, so the same
		// button can be used again; the object is still freed for this session.
		if(repeatButton==false){
			
			PlayerPrefs.SetString(rewardName, curLevelsComplete);
			
			curRewardBtn.VisibleObj(false);
		}
        // OnComplete fires only when it has listeners set in the Inspector; listeners added only
        // from code are not counted by GetPersistentEventCount.
        if (OnComplete.GetPersistentEventCount() > 0) {
            OnComplete.Invoke();
        }
        if (isTesting) {
            Debug.Log("End Check: " + curLevelsComplete);
        }
    }
}
