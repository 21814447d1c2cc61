/*
 * Runs a drag-and-drop dress-up screen. A category panel (Panel2) picks a model part, and an item
 * panel (Panel3) lists that part's items in pages. Dropping an item close enough to the part swaps
 * the part's sprite. CurPartID, set by a category click, and CurDragIndex, read from the dragged
 * button's name, tie the panels to the model, so StartDressup and a Panel2 click must come before
 * any drag. Choices can be saved in PlayerPrefs per LevelName and restored on start. Some items
 * stay locked behind reward buttons until a rewarded video sets a saved flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DressupManager : MonoBehaviour
{

    public AudioSource DropSnd, ClickSnd;
    /// <summary>
    /// HitValue is the largest drop distance from the target part that still counts as a hit.
    /// Panel3CountSingle is how many item sprites each part owns in Panel3Sprs and ModelPartsSpr.
    /// </summary>
    public int HitValue = 2, Panel3CountSingle = 8;
    public string LevelName = "Dress";

    public GameObject Panel2, Panel3, Panel2Btn, DoneBtn, Morebtn, RunObj, HAd;
    public GameObject[] ModelParts, ModelDummy, Panel3Btns, Panel2PrevNextBtns, Panel3PrevNextBtns;
    public string[] Panel3BreakupMultiple;
    public Sprite[] Panel2BtnSpr, ModelPartsSpr, Panel3Sprs;
    public bool isFakeDressup, Panel3MultipleCount, SaveSpriteMode, ResetAll;

    public bool HavingExtraParts;
    [Header("For Extra Model Parts")]
    public GameObject[] ExtraModelParts1;
    public GameObject[] ExtraModelParts2, ExtraModelParts3, ExtraModelParts4, ExtraModelParts5;

    public bool FillColorParts;
    public int tempId;
    /// <summary>
    /// Panel2SlideIndex holds each page's first button index, with one extra end entry.
    /// Panel3SlideIndex instead holds each page's button count.
    /// </summary>
    int[] Panel2SlideIndex, Panel3SlideIndex;
    /// <summary>
    /// One flag per model part, set once the part has been dressed. It is created only when
    /// isFakeDressup is false.
    /// </summary>
    bool[] CheckEnd;

    GameObject[] Panel2Btns;
    GameObject CurObj;
    Vector3 Pos;
    int Panel2Count, Panel2MaxCount, Panel3Count, Panel3MaxCount, CurPartID, CurDragIndex;

    /// <summary>
    /// Each character is one page's button count, so a page can hold 0 to 9 buttons. "44" means two
    /// pages of four.
    /// </summary>
    public string Panel2Breakup = "44", Panel3BreakupSingle = "44";
    public ParticleSystem Dressparticle;


    [Header("Reward System")]
    public bool isRewardAvailable;
    public GameObject[] RewardButtons, AdPopups;
    public Transform RewardButtonParent;
    public int[] RewardLockID;
    GameObject curRewardButton;
    bool isVideoAdAvailable;
    public bool DefaultStart = true;

    private void Start()
    {

        // Wipes every PlayerPrefs key, including saved outfits and reward unlocks, before anything
        // reads them.
        if (ResetAll)
        {
            PlayerPrefs.DeleteAll();
        }

        EnableItems(Panel2, false);
        EnableItems(Panel3, false);

        if (DefaultStart)
        {
            StartDressup();

        }

        // This runs after StartDressup, but it still takes effect because reward locks are only
        // checked when Panel3 items are shown.
        if (PlayerPrefs.GetInt("GAME_UNLOCK", 0) == 1)
        {

            isRewardAvailable = false;
        }
    }
    public void StartDressup()
    {
        if (!isFakeDressup)
        {
            SetupPanel2Btns();
            EnableItems(Panel2, true);
            CheckEnd = new bool[ModelParts.Length];
        }

        // A saved ID of -1 means nothing was stored for that part, so the part keeps its scene
        // sprite.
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
            {
                SetExtraPartsDefault();
            }
        }


    }

    public void BeginDragButton(GameObject obj)
    {
        CurObj = obj;
        // Panel3 buttons are renamed to their sprite index in ShowPanel3Buttons, so the name
        // parses as an index into ModelPartsSpr.
        CurDragIndex = int.Parse(obj.name);
        Pos = CurObj.GetPosition();
    }
    public void OnDrag()
    {

        CurObj.getMousePosition();

    }
    public void EndDragButton()
    {
        CheckAndSetModelParts();
        // The dragged button always returns to where the drag began, whether or not the drop hit.
        CurObj.resetObjPos(Pos);

    }
    void CheckAndSetModelParts()
    {
        // The distance is measured only against the part chosen by the last Panel2 click.
        float Distance = CurObj.getDistance(ModelParts[CurPartID]);

        if (Distance < HitValue)
        {
            // ChangeSprsValue runs before the new sprite is set, so the dummy still shows the
            // previous look while the fill starts.
            CheckEnd[CurPartID] = true;
            ChangeSprsValue();
            ModelParts[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);
            if (Dressparticle!=null)
            {
                Dressparticle.gameObject.SetPosition(ModelParts[CurPartID]);
                Dressparticle.Play();
                DropSnd.Play();
            }
            if (HavingExtraParts)
            {
                SetExtraParts();
            }
            // Saves under the part index, keeping only the last item dropped on each part.
            if (SaveSpriteMode)
            {
                SetDressPartID(CurPartID, CurDragIndex);
            }

        }

        // Counts dressed parts after every drag end, so levelFinished runs once every part has
        // taken at least one item. It runs again on later drops too.
        int n = 0;
        for (int i = 0; i < ModelParts.Length; i++)
        {
            if (CheckEnd[i])
            {

                n++;
            }
        }
        if (n >= ModelParts.Length)
        {
            levelFinished();

        }
    }
    void ChangeSprsValue()
    {
        // The Length check avoids indexing an empty dummy array.
        if (ModelDummy.Length > 0 && ModelDummy[CurPartID] != null)
        {
            ModelParts[CurPartID].FillValue(0);
            ModelDummy[CurPartID].SetActive(true);
            // ValueUpdate is handed this object and the method names FillUpdate and HideDummy,
            // which read CurPartID when they run rather than when the fill began.
            ModelParts[CurPartID].ValueUpdate(0, 1.0f, 0.8f, gameObject, "FillUpdate", "HideDummy");
        }
    }

    void FillUpdate(float val)
    {
        ModelParts[CurPartID].FillValue(val);
    }

    void HideDummy()
    {
        // Copies the part's current sprite into the dummy, so the next change shows this look
        // underneath while the new one fills in.
        ModelDummy[CurPartID].SetSprite(ModelParts[CurPartID].GetSprite(), 100f, false);
        ModelDummy[CurPartID].SetActive(false);
    }
    void levelFinished()
    {
        print("finished");
        if (HAd != null)
        {
            HAd.SetActive(true);
        }
        Panel2.SetActive(false);
        Panel3.SetActive(false);
        DoneBtn.SetActive(true);
        Morebtn.SetActive(true);

    }

    void SetExtraParts()
    {
        // Each extra array mirrors ModelParts by index. An empty array or a null slot is skipped.
        if (ExtraModelParts1.Length > 0 && ExtraModelParts1[CurPartID] != null)
        {
            ExtraModelParts1[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);

        }
        if (ExtraModelParts2.Length > 0 && ExtraModelParts2[CurPartID] != null)
        {
            ExtraModelParts2[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);

        }
        if (ExtraModelParts3.Length > 0 && ExtraModelParts3[CurPartID] != null)
        {
            ExtraModelParts3[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);

        }
        if (ExtraModelParts4.Length > 0 && ExtraModelParts4[CurPartID] != null)
        {
            ExtraModelParts4[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);

        }
        if (ExtraModelParts5.Length > 0 && ExtraModelParts5[CurPartID] != null)
        {
            ExtraModelParts5[CurPartID].SetSprite(ModelPartsSpr[CurDragIndex]);

        }

    }


    void SetExtraPartsDefault()
    {

        if (SaveSpriteMode)
        {
            if (ExtraModelParts1.Length > 0)
            {
                for (int i = 0; i < ExtraModelParts1.Length; i++)
                {
                    // The saved ID is looked up by the extra array's own index, so slot i follows
                    // model part i.
                    if (GetDressPartID(i) != -1 && ExtraModelParts1[i] != null)
                    {
                        ExtraModelParts1[i].SetSprite(ModelPartsSpr[GetDressPartID(i)]);
                    }

                }
            }
            if (ExtraModelParts2.Length > 0)
            {
                for (int i = 0; i < ExtraModelParts2.Length; i++)
                {
                    if (GetDressPartID(i) != -1 && ExtraModelParts2[i] != null)
                    {
                        ExtraModelParts2[i].SetSprite(ModelPartsSpr[GetDressPartID(i)]);
                    }

                }
            }
            if (ExtraModelParts3.Length > 0)
            {
                for (int i = 0; i < ExtraModelParts3.Length; i++)
                {
                    if (GetDressPartID(i) != -1 && ExtraModelParts3[i] != null)
                    {
                        ExtraModelParts3[i].SetSprite(ModelPartsSpr[GetDressPartID(i)]);
                    }

                }
            }
            if (ExtraModelParts4.Length > 0)
            {
                for (int i = 0; i < ExtraModelParts4.Length; i++)
                {
                    if (GetDressPartID(i) != -1 && ExtraModelParts4[i] != null)
                    {
                        ExtraModelParts4[i].SetSprite(ModelPartsSpr[GetDressPartID(i)]);
                    }

                }
            }
            if (ExtraModelParts5.Length > 0)
            {
                for (int i = 0; i < ExtraModelParts5.Length; i++)
                {
                    if (GetDressPartID(i) != -1 && ExtraModelParts5[i] != null)
                    {
                        ExtraModelParts5[i].SetSprite(ModelPartsSpr[GetDressPartID(i)]);
                    }

                }
            }





        }
    }


    #region Panel2

    void SetupPanel2Btns()
    {
        Panel2Btns = new GameObject[Panel2BtnSpr.Length];

        for (int i = 0; i < Panel2BtnSpr.Length; i++)
        {
            // Clones the template button under its own parent. The clones take native sprite size.
            GameObject Btn = CreateItems(Panel2Btn, Panel2BtnSpr[i], true, Panel2Btn.transform.parent.gameObject);

            Btn.SetActive(true);
            // Panel2ButtonClick reads the part index back from the text after the '-'.
            Btn.name = "PartBtn-" + i;
            Panel2Btns[i] = Btn;
        }

        Panel2SlideIndex = new int[Panel2Breakup.Length + 1];

        int n = 0;

        // Builds running totals. For "44" the result is [0, 4, 8], so page p shows buttons from
        // Panel2SlideIndex[p] up to, but not including, Panel2SlideIndex[p + 1].
        for (int i = 0; i < Panel2SlideIndex.Length; i++)
        {
            Panel2SlideIndex[i] = n;
            if (i < Panel2SlideIndex.Length - 1)
            {
                n += int.Parse(Panel2Breakup[i].ToString());
            }
        }

        for (int i = 0; i < Panel2Btns.Length; i++)
        {
            if (i < int.Parse(Panel2Breakup[0].ToString()))
            {
                EnableItems(Panel2Btns[i], true);
            }
            else
            {
                EnableItems(Panel2Btns[i], false);
            }
        }
        Panel2Count = 0;

        // The number of pages: 2 for "44".
        Panel2MaxCount = Panel2SlideIndex.Length - 1;

        EnableItems(Panel2PrevNextBtns[0], false);
        EnableItems(Panel2PrevNextBtns[1], false);
        // Next is shown only when there is more than one page.
        if (Panel2MaxCount - 1 > Panel2Count)
        {
            EnableItems(Panel2PrevNextBtns[1]);
        }
    }

    /// <summary>
    /// An n of 0 goes back a page and an n of 1 goes forward. Any other value just hides every
    /// button.
    /// </summary>
    public void Panel2BtnPrevNext(int n)
    {
        ClickSnd.Play();
        for (int i = 0; i < Panel2Btns.Length; i++)
        {
            EnableItems(Panel2Btns[i], false);
        }

        if (n == 0)
        {
            Panel2Count--;

            // With "44", going back to page 0 re-shows buttons 0 to 3.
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
            // Next is turned off only when the last page is reached. Prev is turned on on every
            // page after the first.
            EnableItems(Panel2PrevNextBtns[0]);
            if (Panel2Count == Panel2MaxCount - 1)
            {
                EnableItems(Panel2PrevNextBtns[1], false);
            }
        }
    }

    public void Panel2ButtonClick(GameObject obj)
    {
        // The name "PartBtn-3" gives part 3.
        CurPartID = int.Parse(obj.name.Split('-')[1]);

        ClickSnd.Play();
        print(CurPartID);
        EnableItems(Panel3);
        ResetPanel3ButtonCounts();
        ShowPanel3Buttons();
    }
    #endregion

    #region Panel3  
    void ResetPanel3ButtonCounts()
    {
        string Breakup;

        if (Panel3MultipleCount)
        {
            // With Panel3MultipleCount set, each part has its own breakup string, indexed by part.
            Breakup = Panel3BreakupMultiple[CurPartID];
        }
        else
        {
            Breakup = Panel3BreakupSingle;
        }

        Panel3SlideIndex = new int[Breakup.Length];

        for (int i = 0; i < Panel3SlideIndex.Length; i++)
        {
            // Each digit becomes one page's button count. The array is freshly zeroed, so += acts
            // as a plain assignment.
            Panel3SlideIndex[i] += int.Parse(Breakup[i].ToString());
        }



        for (int i = 0; i < Panel3Btns.Length; i++)
        {
            // Clears indices left over from the previous part, so hidden buttons carry no stale
            // item index.
            Panel3Btns[i].name = "Buttons";

            if (i < int.Parse(Panel3SlideIndex[0].ToString()))
            {
                EnableItems(Panel3Btns[i]);
            }
            else
            {
                EnableItems(Panel3Btns[i], false);
            }
        }
        Panel3Count = 0;

        // The number of pages, one per breakup digit.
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
        // The first button shows index CurPartID * Panel3CountSingle, and each page moves it by
        // the button counts of the pages before it. With 8 and "44", part 2 page 1 starts at
        // 16 + 4 = 20.
        int n = CurPartID * Panel3CountSingle;
        for (int i = 0; i < Panel3Count; i++)
        {
            n += Panel3SlideIndex[i];
        }

        // The page's buttons always reuse Panel3Btns from slot 0, whatever page is shown.
        for (int i = 0; i < Panel3SlideIndex[Panel3Count]; i++)
        {
            if (Panel3Sprs[n] != null)
            {
                Panel3Btns[i].SetSprite(Panel3Sprs[n]);
            }
            else
            {
                // When there is no separate icon for the slot, the item's dress sprite is used as
                // its button image.
                Panel3Btns[i].SetSprite(ModelPartsSpr[n]);
            }

            // The name carries the item index that BeginDragButton, CheckRewardLocks and
            // RewardUnlock read.
            Panel3Btns[i].name = n.ToString();
            n++;
        }

        if (isRewardAvailable)
        {
            print("Comeeee");
            // The lock check runs after a 0.05 second delay rather than in this call.
            Invoke("CheckRewardLocks", 0.05f);
        }
    }

    /// <summary>
    /// The counter moves first and the Prev/Next buttons follow it. Then the new page's count of
    /// slots is shown and refilled with sprites.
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
            if (Panel3Count == 0)
            {
                EnableItems(Panel3PrevNextBtns[0], false);
                EnableItems(Panel3PrevNextBtns[1], true);
            }
            else
            {
                EnableItems(Panel3PrevNextBtns[0]);
                EnableItems(Panel3PrevNextBtns[1]);
            }

        }
        else if (n == 1)
        {
            Panel3Count++;
            print("Panel3Count----->" + Panel3Count + "dfsdfsdf" + Panel3MaxCount);

            if (Panel3Count == Panel3MaxCount - 1)
            {
                print("Comeeee");
                EnableItems(Panel3PrevNextBtns[0]);
                EnableItems(Panel3PrevNextBtns[1], false);
            }
            else
            {
                EnableItems(Panel3PrevNextBtns[0]);
                EnableItems(Panel3PrevNextBtns[1]);
            }

        }
        for (int i = 0; i < Panel3SlideIndex[Panel3Count]; i++)
        {
            EnableItems(Panel3Btns[i]);
        }

        ShowPanel3Buttons();
    }

    #endregion
    GameObject CreateItems(GameObject Prefab, Sprite spr, bool resize, GameObject parent)
    {
        GameObject Btn = Instantiate(Prefab) as GameObject;

        Btn.GetComponent<Image>().sprite = spr;
        if (resize)
        {
            Btn.GetComponent<Image>().SetNativeSize();
        }
        Btn.transform.SetParent(parent.transform);
        // Sets the clone's scale to one after it is moved under its new parent.
        Btn.transform.localScale = Vector3.one;
        return Btn;
    }
    /// <summary>
    /// Ignores a null object, so optional scene references can be left empty.
    /// </summary>
    void EnableItems(GameObject obj, bool mode = true)
    {
        if (obj != null)
        {
            obj.SetActive(mode);
        }
    }

    void SetDressPartID(int PartID, int Value)
    {
        // A level named "Dress" stores part 2 under "Dress2DRESSUP".
        PlayerPrefs.SetInt(LevelName + PartID + "DRESSUP", Value);
    }
    int GetDressPartID(int PartID)
    {
        return PlayerPrefs.GetInt(LevelName + PartID + "DRESSUP", -1);
    }




    #region RewardSystem Code

    /// <summary>
    /// Parks and hides every reward button, makes all items draggable, and then locks only the
    /// items that are still unlocked on this page.
    /// </summary>
    public void CheckRewardLocks()
    {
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
            int ButtonID = 0;
            // A name that does not parse, such as "Buttons", leaves ButtonID at 0, and that value
            // is compared like any other index.
            bool Bool = int.TryParse(Panel3Btns[i].name, out ButtonID);
            print("Booollllll" + Bool);

            for (int j = 0; j < RewardLockID.Length; j++)
            {
                print("ButtonID----->" + ButtonID + "Nameeeeee----->" + PlayerPrefs.GetInt("REWARD" + LevelName + ButtonID, 0));

                // An item stays locked until its "REWARD" + LevelName + index flag is set to 1 in
                // RewardUnlock.
                if (ButtonID == RewardLockID[j] && PlayerPrefs.GetInt("REWARD" + LevelName + ButtonID, 0) == 0)
                {
                    print("Lock Item------------>" + i);
                    LockItem(Panel3Btns[i], i);
                }
            }
        }
    }

    void LockItem(GameObject obj, int id)
    {
        print("Lock");
        // Reward button id covers Panel3 slot id, so the two arrays pair up by slot position.
        RewardButtons[id].SetPosition(Panel3Btns[id]);
        RewardButtons[id].transform.SetParent(Panel3.transform);
        RewardButtons[id].SetActive(true);
        // Copies the item index so RewardUnlock can find the matching item button.
        RewardButtons[id].name = obj.name;
        obj.EnableDrag(false);
    }


    public void RewardButtonClick(GameObject obj)
    {
        curRewardButton = obj;
        // When no video is ready, a new one is requested and the second popup is shown in place of
        // the first.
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
        // RewardUnlock runs only when VideoAdHandler calls back VideoAdComplete.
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

        // The name is the item index copied in LockItem.
        int n = int.Parse(curRewardButton.name);
        PlayerPrefs.SetInt("REWARD" + LevelName + n, 1);

        curRewardButton.PlayRewardParticle();
        curRewardButton.transform.SetParent(RewardButtonParent);

        for (int i = 0; i < Panel3Btns.Length; i++)
        {
            // Only the first button whose name matches is made draggable again.
            if (Panel3Btns[i].name == curRewardButton.name)
            {
                Panel3Btns[i].EnableDrag();
                break;
            }
        }

        curRewardButton.SetActive(false);
        // Renamed so that a parked button no longer matches any item name.
        curRewardButton.name = "REWARD";
        isVideoAdAvailable = false;
        Debug.Log("Rewarding Method Ended");
    }
    #endregion



}
