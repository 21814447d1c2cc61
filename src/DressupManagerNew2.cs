/*
 * Runs a drag-and-drop dress-up screen: a category panel of cloned buttons, a paged item panel for
 * the chosen category, and model parts that take the sprite of an item dropped close enough. A
 * category click sets CurPartID and pages the item panel, whose pooled buttons are renamed to
 * their sprite index; a drag parses that name back as the item index. A successful drop sets the
 * part's sprite, can save it to PlayerPrefs and copy it to extra parts, and once every part has
 * taken a drop the finish effects and buttons appear. Items listed in RewardLockID stay covered by
 * reward buttons until a rewarded video completes and a PlayerPrefs flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DressupManagerNew2 : MonoBehaviour
{
    public AudioSource DropSnd;
    public AudioSource ClickSnd;
    public GameObject Panel2, Panel2Btn, DoneBtn, Morebtn;
    public GameObject Panel3, RunObj, NextBtn;
    /// <summary>
    /// Drop targets on the model, one per category, indexed by part ID; CheckEnd and the extra-part
    /// arrays line up with this index.
    /// </summary>
    public GameObject[] ModelParts;
    /// <summary>
    /// Fixed pool of item buttons reused by every page and category; each visible button's name
    /// holds its sprite index.
    /// </summary>
    public GameObject[] Panel3Btns;
    public GameObject[] Panel2PrevNextBtns;
    public GameObject[] Panel3PrevNextBtns;
    /// <summary>
    /// Per-part page breakups, indexed by CurPartID, used instead of Panel3BreakupSingle when
    /// Panel3MultipleCount is set.
    /// </summary>
    public string[] Panel3BreakupMultiple;
    public Sprite[] Panel2BtnSpr;
    /// <summary>
    /// Flat item sprite list: the sprites for part p begin at p * Panel3CountSingle.
    /// </summary>
    public Sprite[] ModelPartsSpr;
    public Sprite[] panel3partsSprs;
    public bool isFakeDressup;
    public bool Panel3MultipleCount;
    public bool SaveSpriteMode;
    /// <summary>
    /// Deletes every PlayerPrefs key on Start, including saved outfits, reward unlocks and
    /// GAME_UNLOCK.
    /// </summary>
    public bool ResetAll;
    /// <summary>
    /// Prefix of the PlayerPrefs keys, so each level keeps its own saved parts and unlocks.
    /// </summary>
    public string LevelName = "Dress";
    public bool HavingExtraParts;
    public bool FillColorParts;

    [Header("For Extra Model Parts")]
    public GameObject[] ExtraModelParts1;
    /// <summary>
    /// Indexed by part ID like ModelParts; each takes the same sprite as the main part, and an
    /// empty array or null entry is skipped.
    /// </summary>
    public GameObject[] ExtraModelParts2, ExtraModelParts3, ExtraModelParts4, ExtraModelParts5;
    /// <summary>
    /// ExtraPartsSpr1 is indexed by item index in parallel with ModelPartsSpr, and only
    /// ExtraModelParts1 uses it.
    /// </summary>
    public Sprite[] ExtraPartsSpr1, ExtraTopPartsSpr1;

    public int tempId;

    /// <summary>
    /// A drop counts only when the distance is strictly below this: with 2, a distance of 1.5
    /// applies and 2.0 does not.
    /// </summary>
    public int HitValue = 2;
    /// <summary>
    /// Each digit is the button count of one page, so "44" is two pages of four; each character is
    /// parsed alone, so a page holds at most 9.
    /// </summary>
    public string Panel2Breakup = "44";
    /// <summary>
    /// Start offsets of the pages plus one end entry: "44" gives {0, 4, 8}, and page k shows
    /// buttons [k], up to but not including [k+1].
    /// </summary>
    private int[] Panel2SlideIndex;

    public int Panel3CountSingle = 8;
    public string Panel3BreakupSingle = "44";
    /// <summary>
    /// Unlike Panel2SlideIndex this holds page sizes, not offsets: "44" gives {4, 4}.
    /// </summary>
    private int[] Panel3SlideIndex;

    /// <summary>
    /// One flag per model part, set on its first successful drop; only StartDressup allocates it.
    /// </summary>
    private bool[] CheckEnd;

    private GameObject[] Panel2Btns;

    private GameObject CurObj;
    private Vector3 Pos;
    public bool DefaultStart = true;

    Vector3[] Rewpos;

    public ParticleSystem RwdP;
    public ParticleSystem DressPart;

    int Panel2Count;
    int Panel2MaxCount;
    int Panel3Count;
    int Panel3MaxCount;

    /// <summary>
    /// Set by a category click; it stays 0 until then, so drops before any click test part 0.
    /// </summary>
    int CurPartID;
    int CurDragIndex;
    [Header("Reward System")]
    public bool isRewardAvailable;
    public GameObject[] RewardButtons;
    public GameObject[] AdPopups;
    public Transform RewardButtonParent;
    /// <summary>
    /// Sprite indices that need a reward; an index is unlocked when PlayerPrefs "REWARD" +
    /// LevelName + index is 1.
    /// </summary>
    public int[] RewardLockID;

    GameObject curRewardButton;
    bool isVideoAdAvailable;

    void Awake()
    {
    }

    void Start()
    {
        // The wipe comes before StartDressup so no old outfit is restored.
        if (ResetAll)
        {
            PlayerPrefs.DeleteAll();
        }
        EnableItems(Panel2, false);
        EnableItems(Panel3, false);
        // Rewpos gets one slot per item button and must exist before CheckRewardLocks runs.
        Rewpos = new Vector3[Panel3Btns.Length];
        if (DefaultStart)
            StartDressup();
        // GAME_UNLOCK = 1 turns reward locks off.
        if (PlayerPrefs.GetInt("GAME_UNLOCK", 0) == 1)
        {
            isRewardAvailable = false;
        }
    }
    public void StartDressup()
    {


        // In fake mode the category panel is not built and CheckEnd is not allocated.
        if (!isFakeDressup)
        {
            SetupPanel2Btns();
            EnableItems(Panel2, true);
            CheckEnd = new bool[ModelParts.Length];
        }

        // Reapplies saved sprites; -1 means nothing was saved for that part. Restored parts do not
        // set CheckEnd, so they still need a drop for the finish check.
        if (SaveSpriteMode)
        {
            for (int i = 0; i < ModelParts.Length; i++)
            {
                if (GetDressPartID(i) != -1)
                {
                    ModelParts[i].SetSprite(ModelPartsSpr[GetDressPartID(i)]);
                }
            }
            if (HavingExtraParts)
                SetExtraPartsDefault();
        }
    }

    #region DRAG DROP METHODS

    public void BeginDragButton(GameObject obj)
    {
        CurObj = obj;
        // int.Parse throws unless the button name is a plain integer, which ShowPanel3Buttons
        // sets.
        CurDragIndex = int.Parse(obj.name);
        Pos = CurObj.GetPosition();
    }
    public void OnDrag()
    {
        CurObj.getMousePosition();
    }
    /// <summary>
    /// The check runs before the button goes back, because the distance is measured from where it
    /// was dropped.
    /// </summary>
    public void EndDragButton()
    {
        CheckAndSetModelParts();

        CurObj.resetObjPos(Pos);
    }
    void CheckAndSetModelParts()
    {

        // Only the current category's part is tested, so dropping an item on any other part does
        // nothing.
        var dis = CurObj.getDistance(ModelParts[CurPartID]);
        print("Enterrr" + dis);
        if (dis < HitValue)
        {
            CheckEnd[CurPartID] = true;
            ModelParts[CurPartID].SetActive(true);
            ModelParts[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);
            // Particles and the drop sound play only when DressPart is assigned.
            if (DressPart != null)
            {

                DressPart.gameObject.SetPosition(ModelParts[CurPartID]);
                DressPart.Play();
                DropSnd.Play();
            }
            if (HavingExtraParts)
                SetExtraParts();
            if (SaveSpriteMode)
                SetDressPartID(CurPartID, CurDragIndex);
        }
        // The count runs after every drop, hit or miss; re-dressing a part adds nothing, and once
        // all flags are set each later drop calls levelFinished again.
        int checkendcount = 0;
        for (int i = 0; i < ModelParts.Length; i++)
        {
            if (CheckEnd[i])
            {
                checkendcount++;
            }
        }
        if (checkendcount >= ModelParts.Length)
        {
            levelFinished();
        }

    }

    void levelFinished()
    {
        print("finished");
        RwdP.Play();

        DoneBtn.SetActive(true);
        Morebtn.SetActive(true);
    }

    void SetExtraParts()
    {
        // Length > 0 marks an array as in use; a non-empty array must then be at least as long as
        // ModelParts.
        if (ExtraModelParts1.Length > 0 && ExtraModelParts1[CurPartID] != null)
        {
            ExtraModelParts1[CurPartID].SetSprite(ExtraPartsSpr1[CurDragIndex]);
        }
        if (ExtraModelParts2.Length > 0 && ExtraModelParts2[CurPartID] != null)
            ExtraModelParts2[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);
        if (ExtraModelParts3.Length > 0 && ExtraModelParts3[CurPartID] != null)
            ExtraModelParts3[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);
        if (ExtraModelParts4.Length > 0 && ExtraModelParts4[CurPartID] != null)
            ExtraModelParts4[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);
        if (ExtraModelParts5.Length > 0 && ExtraModelParts5[CurPartID] != null)
            ExtraModelParts5[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);
    }

    /// <summary>
    /// Matches the restore in StartDressup: each extra part i takes the sprite saved for part i.
    /// </summary>
    void SetExtraPartsDefault()
    {
        if (SaveSpriteMode)
        {
            if (ExtraModelParts1.Length > 0)
            {
                for (int i = 0; i < ExtraModelParts1.Length; i++)
                {
                    if (GetDressPartID(i) != -1 && ExtraModelParts1[i] != null)
                    {
                        ExtraModelParts1[i].SetSprite(ExtraPartsSpr1[GetDressPartID(i)]);
                    }
                }
            }
            if (ExtraModelParts2.Length > 0)
            {
                for (int i = 0; i < ExtraModelParts2.Length; i++)
                {
                    if (GetDressPartID(i) != -1 && ExtraModelParts2[i] != null)
                        ExtraModelParts2[i].SetSprite(ModelPartsSpr[GetDressPartID(i)]);
                }
            }
            if (ExtraModelParts3.Length > 0)
            {
                for (int i = 0; i < ExtraModelParts3.Length; i++)
                {
                    if (GetDressPartID(i) != -1 && ExtraModelParts3[i] != null)
                        ExtraModelParts3[i].SetSprite(ModelPartsSpr[GetDressPartID(i)]);
                }
            }
            if (ExtraModelParts4.Length > 0)
            {
                for (int i = 0; i < ExtraModelParts4.Length; i++)
                {
                    if (GetDressPartID(i) != -1 && ExtraModelParts4[i] != null)
                        ExtraModelParts4[i].SetSprite(ModelPartsSpr[GetDressPartID(i)]);
                }
            }
            if (ExtraModelParts5.Length > 0)
            {
                for (int i = 0; i < ExtraModelParts5.Length; i++)
                {
                    if (GetDressPartID(i) != -1 && ExtraModelParts5[i] != null)
                        ExtraModelParts5[i].SetSprite(ModelPartsSpr[GetDressPartID(i)]);
                }
            }
        }
    }

    #endregion
    #region PANEL2 AND PANEL3 METHODS

    void SetupPanel2Btns()
    {
        Panel2Btns = new GameObject[Panel2BtnSpr.Length];
        for (int i = 0; i < Panel2BtnSpr.Length; i++)
        {
            // Clones the template into its own parent; the name "PartBtn-i" is what
            // Panel2ButtonClick parses.
            GameObject btn = CreateItems(Panel2Btn, Panel2BtnSpr[i], true, Panel2Btn.transform.parent.gameObject);
            btn.SetActive(true);
            btn.name = "PartBtn-" + i;
            Panel2Btns[i] = btn;
        }
        // Cumulative sum with no addition after the last entry: "44" gives 0, 0+4, 4+4.
        Panel2SlideIndex = new int[Panel2Breakup.Length + 1];
        int count = 0;
        for (int i = 0; i < Panel2SlideIndex.Length; i++)
        {
            Panel2SlideIndex[i] = count;
            if (i < Panel2SlideIndex.Length - 1)
                count += int.Parse(Panel2Breakup[i].ToString());
        }

        // Only the first page, the first digit's count of buttons, starts visible.
        for (int j = 0; j < Panel2Btns.Length; j++)
        {
            if (j < int.Parse(Panel2Breakup[0].ToString()))
            {
                EnableItems(Panel2Btns[j]);
            }
            else
            {
                EnableItems(Panel2Btns[j], false);
            }
        }
        Panel2Count = 0;
        // Page count: for "44" this is 2, and Next is shown because 2 - 1 > 0.
        Panel2MaxCount = Panel2SlideIndex.Length - 1;
        EnableItems(Panel2PrevNextBtns[0], false);
        EnableItems(Panel2PrevNextBtns[1], false);
        if (Panel2MaxCount - 1 > Panel2Count)
        {
            EnableItems(Panel2PrevNextBtns[1]);
        }
    }

    public void LevelFinished1()
    {
        DoneBtn.SetActive(false);
        Panel2.SetActive(false);
        Panel3.SetActive(false);
        NextBtn.SetActive(true);
    }
    /// <summary>
    /// n is 0 for previous and 1 for next; the end buttons hide at the first and last page. Example
    /// with "44": next from page 0 shows buttons 4 to 7.
    /// </summary>
    public void Panel2BtnPrevNext(int n)
    {
        for (int i = 0; i < Panel2Btns.Length; i++)
        {
            EnableItems(Panel2Btns[i], false);
        }
        if (n == 0)
        {
            Panel2Count--;
            for (int i = Panel2SlideIndex[Panel2Count]; i < Panel2SlideIndex[Panel2Count + 1]; i++)
            {
                EnableItems(Panel2Btns[i]);
            }
            EnableItems(Panel2PrevNextBtns[1]);
            if (Panel2Count == 0)
            {
                EnableItems(Panel2PrevNextBtns[0], false);
            }
        }
        else if (n == 1)
        {
            Panel2Count++;
            for (int i = Panel2SlideIndex[Panel2Count]; i < Panel2SlideIndex[Panel2Count + 1]; i++)
            {
                EnableItems(Panel2Btns[i]);
            }
            EnableItems(Panel2PrevNextBtns[0]);
            if (Panel2Count == Panel2MaxCount - 1)
            {
                EnableItems(Panel2PrevNextBtns[1], false);
            }
        }
    }
    public void Panel2ButtonClick(GameObject obj)
    {
        // The text after '-' is the category index given in SetupPanel2Btns.
        CurPartID = int.Parse(obj.name.Split('-')[1]);
        print(CurPartID);
        EnableItems(Panel3);
        // Resetting comes first because ShowPanel3Buttons reads Panel3Count and Panel3SlideIndex.
        ResetPanel3ButtonCounts();
        ShowPanel3Buttons();
    }
    void ResetPanel3ButtonCounts()
    {
        string breakup;
        if (Panel3MultipleCount)
            breakup = Panel3BreakupMultiple[CurPartID];
        else
            breakup = Panel3BreakupSingle;
        // One entry per digit: "35" gives {3, 5}.
        Panel3SlideIndex = new int[breakup.Length];
        for (int i = 0; i < Panel3SlideIndex.Length; i++)
        {
            Panel3SlideIndex[i] += int.Parse(breakup[i].ToString());
        }
        for (int j = 0; j < Panel3Btns.Length; j++)
        {
            // Clears the previous category's sprite indices; ShowPanel3Buttons renames the buttons
            // it shows.
            Panel3Btns[j].name = "Buttons";
            if (j < int.Parse(Panel3SlideIndex[0].ToString()))
            {
                EnableItems(Panel3Btns[j]);
            }
            else
            {
                EnableItems(Panel3Btns[j], false);
            }
        }
        Panel3Count = 0;
        // The count is the page count itself, because there is no end entry here.
        Panel3MaxCount = Panel3SlideIndex.Length;
        EnableItems(Panel3PrevNextBtns[0], false);
        EnableItems(Panel3PrevNextBtns[1], false);
        if (Panel3MaxCount - 1 > Panel3Count)
        {
            EnableItems(Panel3PrevNextBtns[1]);
        }
    }
    void ShowPanel3Buttons()
    {
        // First sprite index of the shown page: each part owns Panel3CountSingle sprites, and each
        // page starts after the button counts of the pages before it. With 8 and "44", part 2
        // page 1 starts at 2*8 + 4 = 20.
        int sp = CurPartID * Panel3CountSingle;
        for (int i = 0; i < Panel3Count; i++)
            sp += Panel3SlideIndex[i];
        // Only the first page-size buttons get sprites and names; the rest keep old sprites and
        // stay hidden.
        for (int i = 0; i < Panel3SlideIndex[Panel3Count]; i++)
        {

            Panel3Btns[i].SetSprite(ModelPartsSpr[sp]);
            Panel3Btns[i].name = sp.ToString();
            sp++;
        }
        // Locks are checked after renaming because they match button names against RewardLockID.
        if (isRewardAvailable)
            CheckRewardLocks();
    }
    /// <summary>
    /// Each page reuses the pool from index 0, so only page sizes matter, not offsets.
    /// </summary>
    public void Panel3BtnPrevNext(int n)
    {
        for (int i = 0; i < Panel3Btns.Length; i++)
        {
            EnableItems(Panel3Btns[i], false);
        }
        if (n == 0)
        {
            Panel3Count--;
            EnableItems(Panel3PrevNextBtns[1]);
            if (Panel3Count == 0)
            {
                EnableItems(Panel3PrevNextBtns[0], false);
            }
        }
        else if (n == 1)
        {
            Panel3Count++;
            EnableItems(Panel3PrevNextBtns[0]);
            if (Panel3Count == Panel3MaxCount - 1)
            {
                EnableItems(Panel3PrevNextBtns[1], false);
            }
        }
        // Shows the first buttons for the new page; ShowPanel3Buttons then gives them their
        // sprites.
        for (int i = 0; i < Panel3SlideIndex[Panel3Count]; i++)
        {
            EnableItems(Panel3Btns[i]);
        }
        ShowPanel3Buttons();
    }
    #endregion
    #region GENERAL METHODS

    GameObject CreateItems(GameObject Prefab, Sprite spr, bool resize, GameObject parent)
    {
        // The prefab must carry an Image; SetNativeSize sizes the clone to its sprite.
        GameObject Obj = Instantiate(Prefab) as GameObject;
        Obj.GetComponent<Image>().sprite = spr;
        if (resize)
        {
            Obj.GetComponent<Image>().SetNativeSize();
        }
        Obj.transform.SetParent(parent.transform);
        // Reparenting keeps world scale and alters local scale, so it is set back to one.
        Obj.transform.localScale = Vector3.one;
        return Obj;
    }
    void EnableItems(GameObject obj, bool mode = true)
    {
        // Null is ignored, so unassigned page buttons do no harm.
        if (obj != null)
            obj.SetActive(mode);
    }

    void SetDressPartID(int PartID, int Value)
    {
        // Key is LevelName + part + "DRESSUP", for example "Dress3DRESSUP"; the value is the
        // sprite index.
        PlayerPrefs.SetInt(LevelName + PartID + "DRESSUP", Value);
    }
    int GetDressPartID(int PartID)
    {
        return PlayerPrefs.GetInt(LevelName + PartID + "DRESSUP", -1);

    }
    #endregion

    #region Reward System
    public void CheckRewardLocks()
    {
        // Every reward button goes back to its parent hidden, and every item becomes draggable,
        // before the current page is locked again.
        for (int i = 0; i < RewardButtons.Length; i++)
        {
            RewardButtons[i].transform.SetParent(RewardButtonParent);
            RewardButtons[i].SetActive(false);
        }
        for (int i = 0; i < Panel3Btns.Length; i++)
        {
            Panel3Btns[i].EnableDrag(true);
        }
        for (int i = 0; i < Panel3Btns.Length; i++)
        {
            int id = 0;
            // A name that is not a number leaves id at 0.
            int.TryParse(Panel3Btns[i].name, out id);
            for (int j = 0; j < RewardLockID.Length; j++)
            {
                // Example: LevelName "Dress" and id 20 read key "REWARDDress20"; 0 means still
                // locked.
                if (id == RewardLockID[j] && PlayerPrefs.GetInt("REWARD" + LevelName + id, 0) == 0)
                {
                    LockItem(Panel3Btns[i], i);
                }
            }
        }
    }
    void LockItem(GameObject obj, int id)
    {
        print(id);
        Rewpos[id] = Panel3Btns[id].transform.position;
        print("fdhkgjdhgjdk----" + Rewpos[id]);
        // The reward button with the same pool index is placed over the item button.
        RewardButtons[id].transform.position = Rewpos[id];
        print("gdjhfg------------------>" + RewardButtons[id].transform.position);
        RewardButtons[id].transform.SetParent(Panel3.transform);
        RewardButtons[id].SetActive(true);
        // Takes the item's sprite index as its name so RewardUnlock can parse it and find the
        // item.
        RewardButtons[id].name = obj.name;
        obj.EnableDrag(false);
    }
    public void RewardButtonClick(GameObject obj)
    {
        curRewardButton = obj;
        // Popup 0 offers a ready video; otherwise a load is requested and popup 1 is shown.
        if (VideoAdHandler.Instance.IsRewardedVideoAvailable())
        {
            AdPopups[0].SetActive(true);
        }
        else
        {
            ChiefMediationHandler.Instance.RequestRewardBasedVideo();
            AdPopups[1].SetActive(true);
        }
    }
    public void PlayVideoAds()
    {
        AdPopups[0].SetActive(false);
        // VideoAdComplete is passed as the callback, so the unlock happens only when the ad
        // reports completion.
        VideoAdHandler.Instance.ShowRewardVideo(VideoAdComplete);
    }

    public void VideoAdComplete()
    {
        RewardUnlock();
    }
    void RewardUnlock()
    {
        Debug.Log("Got Reward Call from Ads");

        Debug.Log("Rewarding Method Started");
        int id = int.Parse(curRewardButton.name);
        // Saving the flag keeps later CheckRewardLocks passes from locking this index again.
        PlayerPrefs.SetInt("REWARD" + LevelName + id, 1);
        curRewardButton.PlayRewardParticle();
        curRewardButton.transform.SetParent(RewardButtonParent);
        for (int i = 0; i < Panel3Btns.Length; i++)
        {
            // The item button with the same name, that is the same sprite index, becomes draggable
            // again.
            if (Panel3Btns[i].name == curRewardButton.name)
            {
                Panel3Btns[i].EnableDrag(true);
                break;
            }
        }
        curRewardButton.SetActive(false);
        // The new name no longer matches any item button's name.
        curRewardButton.name = "REWARD";
        isVideoAdAvailable = false;
        Debug.Log("Rewarding Method Ended");
    }
    #endregion


}
