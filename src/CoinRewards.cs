/*
 * Puts coin-priced lock buttons over item buttons and stores unlocks in PlayerPrefs. rewardIds and
 * coinCounts are parallel arrays, and rewardChecks, loaded by RewardSetup from keys made of
 * rewardName plus an index, holds 1 for each unlocked id. RewardCheck first returns every lock
 * button to the pool. It then places the next free lock on each active item whose name parses to a
 * locked id, linking the two through ObjManager.myParts[0]. EnableCurRewardObj breaks one such
 * link and saves the unlock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CoinRewards : MonoBehaviour
{
    public GameObject TopPanel;
    public int[] rewardIds;
    public int[] coinCounts;
    [HideInInspector]
    public int[] rewardChecks;
    public string rewardName;
    public GameObject[] rewardBtns;
    public GameObject[] RewardObjBtns;
    public GameObject curRewardBtn;
    public GameObject rewardBtnsParent;
    public ParticleSystem rewardParticle;
    public bool isTesting;
    public bool resetAll;
    public bool rewardOnStart = true;
    public Rect BtnOffset;
    int rewardBtnCount;
    private SettingsManager settingsMngr;
    void Start()
    {
        // Find looks the panel up by name, so a settings object named "SettingPanel" must be
        // present when Start runs.
        settingsMngr = GameObject.Find("SettingPanel").GetComponent<SettingsManager>();
        if (rewardOnStart)
        {
            // rewardChecks exists only after RewardSetup, and RewardCheck and EnableCurRewardObj
            // both index it.
            RewardSetup();
           
        }

        if (resetAll)
        {

            // Runs after RewardSetup, so values already loaded into rewardChecks this session stay
            // as they are.
            PlayerPrefs.DeleteKey(rewardName);
        }
    }


    public void RewardCheck()
    {
        print("Coin Check");
        // First pass: each lock button is hidden, moved under rewardBtnsParent at its item's
        // position plus BtnOffset, and unlinked, and every item becomes draggable. Lock buttons
        // past the item count are not touched.
        for (int j = 0; j < RewardObjBtns.Length; j++)
        {
            ObjManager chipObj = RewardObjBtns[j].gameObject.GetComponent<ObjManager>();
            if (j < rewardBtns.Length)
            {
                rewardBtns[j].SetActive(false);
                rewardBtns[j].transform.SetParent(rewardBtnsParent.transform);
                rewardBtns[j].SetPosition(RewardObjBtns[j]);
                Vector3 pos = rewardBtns[j].GetPosition();
                rewardBtns[j].SetPosition(pos.x + BtnOffset.x, pos.y + BtnOffset.y, pos.z);
                rewardBtns[j].GetComponent<ObjManager>().myParts[0] = null;
            }

            chipObj.isDragable = true;
            chipObj.btn.EnableDrag(true);
        }

        rewardBtnCount = 0;
        for (int j = 0; j < RewardObjBtns.Length; j++)
        {
           
            ObjManager chipObj = RewardObjBtns[j].gameObject.GetComponent<ObjManager>();
            for (int i = 0; i < rewardIds.Length; i++)
            {
                // Item names must be integer text for int.Parse. Each item matches its first equal
                // id, and the break stops the search whether that id is locked or not.
                if (RewardObjBtns[j].activeSelf == true && int.Parse(RewardObjBtns[j].name) == rewardIds[i])
                {
                    if (rewardChecks[i] == 0)
                    {
                        // Lock buttons are handed out in order, so rewardBtns needs at least as
                        // many entries as there are visible locked items.
                        GameObject myRewardObj = rewardBtns[rewardBtnCount];
                        myRewardObj.transform.SetParent(RewardObjBtns[j].transform.parent.transform);
                        myRewardObj.name = "Reward" + RewardObjBtns[j].name;
                        myRewardObj.GetComponent<ObjManager>().myID = int.Parse(RewardObjBtns[j].name);
                        // The link is two-way: the lock points to the item's btn, and the item
                        // points back to the lock, whose btn stays undraggable while locked.
                        myRewardObj.GetComponent<ObjManager>().myParts[0] = chipObj.btn;
                        myRewardObj.GetComponent<ObjManager>().rewardPrice = coinCounts[i];
                        if (myRewardObj.GetComponentInChildren<Text>() != null)
                        {
                            myRewardObj.GetComponentInChildren<Text>().text = coinCounts[i].ToString();
                        }
                        myRewardObj.SetActive(true);
                        myRewardObj.transform.SetAsLastSibling();
                        myRewardObj.transform.position = chipObj.btn.transform.position;
                        chipObj.btn.EnableDrag(false);
                        chipObj.myParts[0] = rewardBtns[rewardBtnCount];
                        Vector3 pos = myRewardObj.GetPosition();
                        myRewardObj.SetPosition(pos.x + BtnOffset.x, pos.y + BtnOffset.y, pos.z);
                        float tempSize = 0;
                        float tempSize1 = 0;
                        tempSize = RewardObjBtns[j].GetComponent<RectTransform>().sizeDelta.x;
                        tempSize1 = RewardObjBtns[j].GetComponent<RectTransform>().sizeDelta.y;
                        if (myRewardObj.transform.GetChild(0) != null)
                        {
                            // The first child is recentred and moved by the opposite offset, so it
                            // lines up with the item and matches its size; with BtnOffset.x 20 the
                            // button shifts +20 and the child -20.
                            myRewardObj.transform.GetChild(0).localPosition = Vector3.zero;
                            Vector3 pos1 = myRewardObj.transform.GetChild(0).gameObject.GetPosition();
                            myRewardObj.transform.GetChild(0).gameObject.SetPosition(pos1.x + BtnOffset.x * -1f, pos1.y + BtnOffset.y * -1f, pos1.z);
                            myRewardObj.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(tempSize, tempSize1);
                        }

                        rewardBtnCount++;
                    }
                  
                    break;
                }
            }

         
        }
    }

    public void RewardSetup()
    {
        // Keys missing from PlayerPrefs read as 0, so every id starts locked.
        rewardChecks = new int[rewardIds.Length];
        for (int i = 0; i < rewardChecks.Length; i++)
        {
            rewardChecks[i] = PlayerPrefs.GetInt(rewardName + i, 0);
        }
    }

    public void UnlockReward(GameObject obj)
    { 
        curRewardBtn = obj;
        // Only in testing mode does this unlock at once; otherwise it only records curRewardBtn
        // for a later EnableCurRewardObj call.
        if (isTesting == false)
        {
        }
        else
        {
            EnableCurRewardObj();
        }
    }

    public void EnableCurRewardObj()
    {
        // Saves the unlock, plays the particle at the linked item, returns this lock's btn to the
        // pool and makes the item draggable. It then clears both links and sets myID to -1, so
        // this lock no longer matches any id.
        ObjManager chipObj = curRewardBtn.GetComponent<ObjManager>();
        for (int i = 0; i < rewardIds.Length; i++)
        {
            if (chipObj.myID == rewardIds[i])
            {
                rewardChecks[i] = 1;
                PlayerPrefs.SetInt(rewardName + i, 1);
                print(PlayerPrefs.GetInt(rewardName + i));
                break;
            }
        }
        rewardParticle.transform.position = chipObj.myParts[0].transform.position;
        rewardParticle.gameObject.SetActive(false);
        rewardParticle.gameObject.SetActive(true);
        rewardParticle.Play();
        chipObj.btn.name = "Reward-1";
        chipObj.btn.SetActive(false);
        chipObj.btn.transform.SetParent(rewardBtnsParent.transform);
        chipObj.myParts[0].EnableDrag(true);
        chipObj.myParts[0].GetComponent<ObjManager>().myParts[0] = null;
        chipObj.myParts[0]=null;
        chipObj.myID = -1;
        settingsMngr.RevealSnd();
    }
}
