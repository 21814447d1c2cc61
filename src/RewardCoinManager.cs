/*
 * Builds one price button per reward object from the RewardBtnD template and keeps which rewards
 * are unlocked in a PlayerPrefs string under rewardName, with one character per reward and '1' for
 * unlocked. Start creates the buttons once, pads the saved string and, with rewardOnStart, runs
 * checkReward to lock or free each object from that string. A button click goes through
 * UnlockReward, which in testing calls EnableCurRewardObj at once and otherwise passes the button
 * to TopPanelTailor. EnableCurRewardObj frees the object and writes levelsComplete back into the
 * saved string.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCoinManager : MonoBehaviour
{
    public GameObject TopPanel;

    public GameObject[] rewardObjs;
    public GameObject[] rewardBtns;
    public int[] coinCounts;
    public Sprite[] rewardObjSprs;
    public GameObject RewardBtnD;
    public GameObject curRewardBtn;
    public ParticleSystem rewardPart;
    public string rewardName;
    public string rewardDefault;
    public bool isTesting;
    public bool resetAll;
    public bool rewardOnStart;
    public bool alignWithObj;
    public Rect BtnOffset;


	private int rewardLength;
    private int curRewardId;
    private int sInd;
    private bool isAvailable;
    public string[] levelsComplete;
    public Sprite[] rewardObjCurSprs;
    private bool isCreated=false;
	void Start ()
    {
        // If either PlayerPrefs flag is 1, the whole manager switches off before any button is
        // built.
        if(PlayerPrefs.GetInt("GAME_NOADS_FLOOR", 0)==1)
        {
            this.gameObject.SetActive(false);
            return;
        }
        if(PlayerPrefs.GetInt("GAME_UNLOCK", 0)==1)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // OnEnable also calls Start, so isCreated keeps the buttons from being built again on each
        // re-enable; the checkReward pass at the end still runs every time.
        if(isCreated==false)
        {
            rewardLength = rewardObjs.Length;
            rewardBtns = new GameObject[rewardLength];
            for (int i = 0; i < rewardLength; i++)
            {
                GameObject gm = CommonManager.CreateGameObject(RewardBtnD,RewardBtnD.GetSprite(),
                    RewardBtnD.GetPosition(), transform,100f);
                rewardBtns[i] = gm;
            }
            if (rewardObjSprs.Length > 0) {
                // rewardObjCurSprs is only made here when locked sprites are given in
                // rewardObjSprs.
                rewardObjCurSprs=new Sprite[rewardLength];
            }
            rewardDefault = string.Empty;
            for (int i = 0; i < rewardLength; i++)
            {
                rewardDefault += "0";
                // The name carries the reward index and price as rewardName-index-price;
                // UnlockReward reads the index back from the second '-'-separated part, e.g.
                // "Hats-2-50" gives 2.
                rewardBtns[i].name = rewardName +"-"+ i+"-" + coinCounts[i];
                if (alignWithObj)
                {
                    rewardBtns[i].GetComponent<ObjManager>().myParts[0]= rewardObjs[i];
                    rewardBtns[i].GetComponent<ObjManager>().rewardPrice = coinCounts[i];
                    // The button joins the object's parent and takes its position plus the
                    // BtnOffset x and y, so it sits over the reward it sells.
                    rewardBtns[i].transform.SetParent(rewardObjs[i].transform.parent.transform);
                    rewardBtns[i].SetPosition(rewardObjs[i]);
                    Vector3 pos = rewardBtns[i].GetPosition();
                    rewardBtns[i].SetPosition(pos.x + BtnOffset.x, pos.y + BtnOffset.y, pos.z);
                    if (rewardBtns[i].Length() > 0) {
                        rewardBtns[i].transform.GetChild(0).GetComponent<Text>().text = coinCounts[i].ToString();
                    }
                    // rewardObjCurSprs keeps each object's sprite as set in the scene, so
                    // EnableCurRewardObj can restore it after checkReward has swapped in the
                    // locked sprite from rewardObjSprs.
                    if (rewardObjCurSprs.Length > 0) {
                        rewardObjCurSprs[i] = rewardObjs[i].GetSprite();
                    }
                 }
            }
            levelsComplete = new string[rewardLength];
            if (resetAll)
            {
                // DeleteAll clears every PlayerPrefs key, not only rewardName, including the flags
                // checked at the top of Start.
                PlayerPrefs.DeleteAll();
            }
            if (isTesting)
            {
                isAvailable = true;
            }
            // Seeds an all-zero string of rewardLength characters; a shorter saved string, from a
            // build with fewer objects, gets locked places for the new ones.
            if (PlayerPrefs.GetString(rewardName).Length < rewardDefault.Length)
            {
                PlayerPrefs.SetString(rewardName, PlayerPrefs.GetString(rewardName).PadRight(rewardDefault.Length, '0'));
            }
            // The template is hidden only after all copies have been made from it.
            RewardBtnD.SetActive(false);
            isCreated = true;
        }
        if (rewardOnStart) {
            checkReward();
        }
	}

    public void UnlockReward(GameObject obj) {

       curRewardBtn = obj;
        // Index 1 of the split is the reward index only while rewardName holds no '-'.
        string[] sInfo = obj.name.Split('-');
        curRewardId = int.Parse(sInfo[1]);
        if (!isTesting)
        {
            print("Commeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeee");
            TopPanelTailor.instance.UnlockDressupReardWithCoin(obj);
        }
        else
        {
            print("1111");
            EnableCurRewardObj();
        }
    }

    public void EnableCurRewardObj() {
        print("Enableeeeee");
        // Hides the button, plays the particle at its position with the reveal sound, then lets
        // the object be dragged.
        curRewardBtn.VisibleObj(false);
        rewardPart.gameObject.SetPosition(curRewardBtn);
        rewardPart.Play();
        SettingsManager.Instance.RevealSnd();
        rewardObjs[curRewardId].EnableDrag(true);
        if (rewardObjCurSprs.Length > 0) {
            rewardObjs[curRewardId].SetSprite(rewardObjCurSprs[curRewardId]);
        }
        // Joining levelsComplete in order gives the saved string, e.g. {"1","0","1"} becomes
        // "101".
        levelsComplete[curRewardId] = "1";
        string curLevelsComplete = string.Empty;
        for (int i = 0; i < levelsComplete.Length; i++)
        {
            curLevelsComplete += levelsComplete[i];
        }
        PlayerPrefs.SetString(rewardName, curLevelsComplete);
        if (isTesting)
        {
            Debug.Log("End Check: " + curLevelsComplete);
        }
    }

    void OnEnable()
    {
        // On first activation Unity calls OnEnable before Start, so Start runs here early, and the
        // isCreated guard keeps Unity's own Start call from rebuilding the buttons.
        Start();
    }

    /// <summary>
    /// Copies the saved string into levelsComplete character by character; Start has made it at
    /// least as long as rewardObjs.
    /// </summary>
    void checkReward() {
        string curRewardStr = PlayerPrefs.GetString(rewardName);
        print("Str Check: " + curRewardStr);
        if (isTesting) {
            Debug.Log("Start Check: " + curRewardStr);
        }
        for (int i = 0; i < levelsComplete.Length; i++)
        {
            print("levelsComplete----->"+ levelsComplete[i]);
            print("levelsComplete  --------------------------  :" + curRewardStr.Length);

            levelsComplete[i] = curRewardStr[i].ToString();
        }
        for (int i = 0; i < levelsComplete.Length; i++)
        {
            // A '1' hides the button and frees the object; any other character shows the button,
            // blocks dragging and, when locked sprites are set, shows the locked sprite.
            if (levelsComplete[i] == "1")
            {
                rewardBtns[i].SetActive(false);
                rewardObjs[i].EnableDrag(true);
            }
            else
            {
                rewardBtns[i].SetActive(true);
                rewardObjs[i].EnableDrag(false);
                if (rewardObjSprs.Length > 0) {
                    rewardObjs[i].SetSprite(rewardObjSprs[i]);
                }
            }
        }
    }

}
