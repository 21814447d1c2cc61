/*
 * Runs a drag-and-drop dress-up level: the player picks a model part, a prop panel then lists that
 * part's props, and dropping a prop close enough to the part applies its sprite or colour to the
 * model. Start builds the prop button list from panel children, a pool of lock buttons from
 * rewardBtnsParent's children, and optional saved choices from PlayerPrefs. ShowPanel3Props then
 * fills the buttons for the chosen part and page, lays them out, and covers locked props with lock
 * buttons that open through a rewarded video from RewardAdsManager. The fields curPartID,
 * curP3GID, curItemCount and objMngr carry state from ShowPanel3Props into RewardCheck, DragCheck
 * and the drag handlers. When every model part has received a prop, or after any drop in
 * additional mode, the done button appears, and LevelFinished, HidePanels or LevelFinished1 close
 * out the level.
 */
using System.Text;using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;


public class DressupManagerWOVideoAd : MonoBehaviour
{
		
		
	/// <summary>
	/// When true, Start skips all setup, so panels, prop lists and reward state are never built for
	/// this instance.
	/// </summary>
	public bool isDummyLevel;
	
	
	
	[Header("ExtraObj")]
	public CoinRewards rewdCoin;
    public GameObject nextBtn;
    public GameObject moreBtn;
    public GameObject doneBtn;
    /// <summary>
    /// Replaced in Start by the scene object named housead300x250, or null if there is none;
    /// LevelFinished1 shows it again.
    /// </summary>
    public GameObject hAd;
    /// <summary>
    /// Hidden by StartDressup and shown again by HidePanels; both may be left unassigned, since
    /// every use checks for null.
    /// </summary>
    public GameObject nB;
    public GameObject pB;
    
    public GameObject model;

    
    //Normal Panel
    
    public GameObject panel2;
    /// <summary>
    /// The S variants are scrolling versions of panel2 and panel3, used in their place when
    /// isScrollAvailable is set.
    /// </summary>
    public GameObject panel2S;
    public GameObject panel3;
    public GameObject panel3S;

    public GameObject p2BtnUp;
    public GameObject p2BtnDown;

    /// <summary>
    /// The plain arrows page through prop groups in the fixed panel3; the S arrows follow the
    /// scroll position of panel3Content.
    /// </summary>
    public GameObject p3BtnUp;
    public GameObject p3BtnUpS;
    public GameObject p3BtnDown;
    public GameObject p3BtnDownS;
    
    public GameObject panel2G1;
	public GameObject panel2G2;
	
	/// <summary>
	/// Its children, in order, are the prop buttons of the fixed panel; child index equals button
	/// slot.
	/// </summary>
	public GameObject Panel3PropsParent; 

    public GameObject extra;
    /// <summary>
    /// Holds the pool of lock buttons; each is lent to a locked prop by RewardCheck and returned
    /// here when props refresh or unlock.
    /// </summary>
    public GameObject rewardBtnsParent;
    public GameObject Bg;
		
		[Header("DressUpCat")]
		
		public RectTransform panel2Content; 
    public RectTransform panel3Content; 
    /// <summary>
    /// Props per model part in the flat sprite arrays, so part p's props start at p *
    /// panel3PropsCount; with 6, part 2 owns indices 12 to 17.
    /// </summary>
    public int panel3PropsCount;
    /// <summary>
    /// Drops on runtimeObjPartId spawn a new object in runtime-object mode; drops on eyeChangPartId
    /// tint extra in eye-colour mode.
    /// </summary>
    public int runtimeObjPartId;
    public int eyeChangPartId;
    /// <summary>
    /// Largest distance between a dropped prop and its part, in transform.position units, for the
    /// drop to count; runObjHitVal is the same limit for the runtime-object part and duplicate
    /// drags.
    /// </summary>
    public float hitValue;
    public float runObjHitVal;

    /// <summary>
    /// Prefix for PlayerPrefs keys (reward unlocks, saved choices, finish flag); the values
    /// RecpDress and Bag also pick the grade key in StartInitiate.
    /// </summary>
    public string levelMode;																 																 
    /// <summary>
    /// Forced false in Start when GAME_UNLOCK is 1, which skips RewardSetup and RewardCheck so no
    /// props get locks.
    /// </summary>
    public bool isRewardAvailable = false;
    public bool isRewardTestMode = false;
    public bool isScrollAvailable = false;
    public bool defaultStart;
    public bool isSpriteSetMode;
    public bool isSpriteGetMode;
    public bool isPartsHideMode;
    public bool AutoButtonPosition;
    public bool isLastHide;
    public bool isRuntimeObjCreateMode;
    public bool isEyeClrChangeMode;
    public bool isruntimePropSprChangeMode;
    public bool isAdditionlDressup;

    /// <summary>
    /// Only x and y are used, and Start overwrites them; a lock button is shifted by this amount
    /// and its first child shifted back, so the child stays over the prop.
    /// </summary>
    public Rect rewardBtnOffset;

    public ParticleSystem rewardParticle;

    public GameObject[] modelParts;
    public GameObject[] modelPartsDummy;
    /// <summary>
    /// One string per part; each character is a digit giving how many props one page of the fixed
    /// panel shows, so "33" means two pages of three. Each character is parsed alone, so a page
    /// holds at most 9.
    /// </summary>
    public string[] p3Groups;
    /// <summary>
    /// Vertical gap per part between stacked prop buttons in manual layout.
    /// </summary>
    public float[] propsGaps;
    /// <summary>
    /// Prop IDs locked behind a rewarded video; position j here is also the index in rewardChecks
    /// and the PlayerPrefs key levelMode+j.
    /// </summary>
    public int[] rewardIds;																					
    /// <summary>
    /// Prop IDs whose buttons DragCheck marks non-draggable; drag handlers ignore them and OnClick
    /// logs them.
    /// </summary>
    public int[] nonDragableIds;
    /// <summary>
    /// Per-part size handed to CommonManager.SetSprite when AutoButtonPosition is off.
    /// </summary>
    public int[] IndividualPropSize;
    /// <summary>
    /// Parts in dressPartIds skip the popUp on a drop; parts in colorPartIds are tinted from
    /// modelPropsClrs instead of getting a new sprite.
    /// </summary>
    public int[] dressPartIds;
    public int[] colorPartIds;

    /// <summary>
    /// modelPropsSpr is what a prop puts on the model, indexed by prop ID; panel3PropsSpr is the
    /// button image and falls back to modelPropsSpr where null.
    /// </summary>
    public Sprite[] modelPropsSpr;
    public Sprite[] panel3PropsSpr;
    public Sprite[] extraSprs;	

    /// <summary>
    /// Per-character sprite sets; ChangePropSprs copies one character's block from each non-empty
    /// set into modelPropsSpr.
    /// </summary>
    public Sprite[] part0Sprs;
    public Sprite[] part1Sprs;
    public Sprite[] part2Sprs;
    public Sprite[] part3Sprs;
    public Sprite[] part4Sprs;		

    public Sprite[] BgSprs;

    public Sprite[] DressArr;
    public Sprite[] GripArr;

    /// <summary>
    /// Indexed by prop ID like the sprites; when non-empty it also tints each prop button.
    /// </summary>
    public Color[] modelPropsClrs;  	
    /// <summary>
    /// Indexed by prop ID; applied to extra when a prop lands on eyeChangPartId in eye-colour mode.
    /// </summary>
    public Color[] eyeClrs;	
    public UnityEvent OnComplete;
    /// <summary>
    /// One event per part, invoked when that part's prop panel opens, if any are set.
    /// </summary>
    public UnityEvent[] bgMove;
    
    /// <summary>
    /// Read from PlayerPrefs in StartInitiate; picks which character block ChangePropSprs copies.
    /// </summary>
    private int Grade;
    private int noOfPartCompleted = 0;
    private int P3PropsCount;
    private int p3ContentPropsCount;
    /// <summary>
    /// curP3GID is the page in p3Groups[curPartID]; curPartID is the part whose props show and
    /// which receives drops; fillPartID is the part whose fill tween is running.
    /// </summary>
    private int curP3GID = 0;
    private int curPartID = 0;
    private int fillPartID = 0;
    private int curItemCount;
    private int rewardBtnCount = 0;
    private int charId;
    private int tempIndx = 0;
    private int groupColorIndex;

    private Vector3 startPos;

    private bool isVideoAdAvailable = false;
    /// <summary>
    /// Turned off for 0.2 s after an arrow jump so Scroll2 and Scroll3 don't change the arrow
    /// buttons while the jump settles.
    /// </summary>
    private bool scrollable;
    private GameObject curObj;
    private GameObject curRewardBtn;

    /// <summary>
    /// Parallel to rewardIds; 1 once that prop is unlocked, 0 while locked.
    /// </summary>
    private int[] rewardChecks;
    private GameObject[] rewardBtns;
    /// <summary>
    /// One flag per model part, set once any prop has landed on it.
    /// </summary>
    private bool[] isPartsCompleted;
    /// <summary>
    /// The prop buttons, taken from panel3Content in scroll mode or Panel3PropsParent otherwise.
    /// </summary>
    private Image[] panel3PropsImg;

    /// <summary>
    /// Scratch reference reused by several methods; after any call it holds the last button
    /// visited.
    /// </summary>
    private ObjManager objMngr;
    private ObjManager curObjMngr;
    private SettingsManager settingsMngr;

    private static DressupManagerWOVideoAd Instance;
    void Awake()
    {
        Instance = this;
    }
    
    /// <summary>
    /// Child counts are read before StartInitiate because LevelInitiate sizes the button array from
    /// them.
    /// </summary>
    void Start()
    {
    		
				
        if(PlayerPrefs.GetInt("GAME_UNLOCK",0) == 1)
            isRewardAvailable = false;
            
        
        if(!isDummyLevel)
        {
        
        rewardBtnOffset.x=0.6f;rewardBtnOffset.y=-0.4f;

        hAd = GameObject.Find("housead300x250");
        if(hAd != null){
            hAd.HAdHideAndSetDefaultPos();
        }

        // GameObject.Find returns null when no SettingPanel exists, so GetComponent then throws.
        settingsMngr = GameObject.Find("SettingPanel").GetComponent<SettingsManager>();
        isPartsCompleted = new bool[modelParts.Length];

        P3PropsCount = Panel3PropsParent.transform.childCount;
        p3ContentPropsCount = panel3Content.transform.childCount;

        // All four panels start hidden; StartDressup shows the category panel.
        panel2.SetActive(false);
        panel2S.SetActive(false);
        panel3.SetActive(false);
        panel3S.SetActive(false);

        // StartInitiate must run before StartDressup; when defaultStart is off, StartDressup is
        // left to be called later from outside.
        StartInitiate();
        if(defaultStart)
            StartDressup();

        // Only manual layout resets the prop parent here; auto layout instead records its starting
        // y in LevelInitiate.
        if(!AutoButtonPosition)
            Panel3PropsParent.SetLocalPosition(0, 0, 0 );
        }

    }

    /// <summary>
    /// Overwrites modelPropsSpr in part order. With panel3PropsCount 5 and curCharId 2, indices 10
    /// to 14 come from each non-empty set, so part0 fills slots 0 to 4 and part1 slots 5 to 9; an
    /// empty set is skipped and later parts move down.
    /// </summary>
    void ChangePropSprs(int curCharId)
    {
        print("ChangePropSprs");
        int indx = curCharId * panel3PropsCount;

        int propIndx = 0;

        if(part0Sprs.Length > 0)
        {
            for (int i = indx; i < indx + panel3PropsCount; i++)
            {
                modelPropsSpr[propIndx] = part0Sprs[i];
                propIndx++;
            }
        }

        if(part1Sprs.Length > 0)
        {
            for (int i = indx; i < indx + panel3PropsCount; i++)
            {
                modelPropsSpr[propIndx] = part1Sprs[i];
                propIndx++;
            }
        }

        if(part2Sprs.Length > 0)
        {
            for (int i = indx; i < indx + panel3PropsCount; i++)
            {
                modelPropsSpr[propIndx] = part2Sprs[i];
                // For part2 only, GripArr supplies matching button images at the same slots.
                if(GripArr.Length > 0 )
                {
                    panel3PropsSpr[propIndx] = GripArr[i];
                }
                propIndx++;
            }
        }

        if(part3Sprs.Length > 0)
        {
            for (int i = indx; i < indx + panel3PropsCount; i++)
            {
                modelPropsSpr[propIndx] = part3Sprs[i];
                propIndx++;
            }
        }

        if(part4Sprs.Length > 0)
        {
            for (int i = indx; i < indx + panel3PropsCount; i++)
            {
                modelPropsSpr[propIndx] = part4Sprs[i];
                propIndx++;
            }
        }
    }  

    /// <summary>
    /// In additional mode the done button shows at once, since each single drop finishes the level.
    /// </summary>
    public void StartDressup()
    {
        if(nB!=null)
            nB.SetActive(false);
        if(pB!=null)
            pB.SetActive(false);

        if(isAdditionlDressup)
        {
            doneBtn.SetActive(true);
        }

        ShowPanel2();

    }

    /// <summary>
    /// Grade comes from key Grade (default 0) or Bag (default 2); other modes keep 0.
    /// ChangePropSprs runs before LevelInitiate so the button-image fallback copies this
    /// character's sprites.
    /// </summary>
    void StartInitiate()
    {
        if(isruntimePropSprChangeMode)
        {
            if(levelMode == "RecpDress")
                Grade = PlayerPrefs.GetInt("Grade",0);
            else if(levelMode == "Bag")
                Grade = PlayerPrefs.GetInt("Bag",2);

            ChangePropSprs(Grade);
            
            
            if(isSpriteGetMode)
            {
                GetModelSprites();
            }   
        }
        


        LevelInitiate();
        
         if(isRewardAvailable == true)
           RewardSetup();
            
    }


    public void VideoAdAvailable()
    {
        isVideoAdAvailable = true;
        print("Video Available");
    }

    /// <summary>
    /// Loads one flag per rewardIds position from key levelMode+index, so levelMode Bag reads Bag0,
    /// Bag1 and so on; a missing key counts as locked.
    /// </summary>
    void RewardSetup()
    {
        if(isRewardAvailable == true)
        {
            rewardChecks = new int[rewardIds.Length];

            for (int i = 0; i < rewardChecks.Length; i++)
            {
                    rewardChecks[i] = PlayerPrefs.GetInt(levelMode+i,0);
            }
        }
    }

    public void UnlockReward(GameObject obj) {

        // Remembered so RewardUnlock knows which lock to remove; a second request before
        // completion replaces it.
        curRewardBtn = obj;
        // The handler is added on each request and removed in VideoAdComplete. Removing it first
        // keeps a second request before completion from subscribing it twice.
        RewardAdsManager.Instance.OnVideoComplete -= VideoAdComplete;
        RewardAdsManager.Instance.OnVideoComplete += VideoAdComplete;
        RewardAdsManager.Instance.RewardVideoPlay();        
        
    }

    public void VideoAdComplete()
    {
        // Unsubscribing first means a later video started elsewhere won't unlock anything here.
        RewardAdsManager.Instance.OnVideoComplete -= VideoAdComplete;
        RewardUnlock();
    }

    /// <summary>
    /// Finds the lock's prop ID in rewardIds, saves the unlock, then returns the lock to the pool:
    /// hidden, renamed and parented back. The prop button it covered gets drag back, the links both
    /// ways are cleared, and myID -1 matches no reward ID.
    /// </summary>
    void RewardUnlock()
    {
        objMngr = curRewardBtn.GetComponent<ObjManager>();

        for (int i = 0; i < rewardIds.Length; i++)
        {
            if (objMngr.myID == rewardIds[i])
            {
                rewardChecks[i] = 1;
                PlayerPrefs.SetInt(levelMode+i,1);
                break;
            }
        }
        
        // Toggling the particle object off and on resets it before PlayReveal moves and replays
        // it.
        rewardParticle.gameObject.SetActive(false);
        rewardParticle.gameObject.SetActive(true);
        PlayReveal(objMngr.myParts[0]);
        objMngr.btn.name = "Reward-1";
        objMngr.btn.SetActive(false);
        objMngr.btn.transform.SetParent(rewardBtnsParent.transform);
        
        objMngr.myParts[0].EnableDrag(true);
        objMngr.myParts[0].GetComponent<ObjManager>().myParts[0] = null;
        objMngr.myParts[0] = null;
        objMngr.myID = -1;
        
        
        SettingsManager.Instance.RevealSnd();
    }

    /// <summary>
    /// partID 0 or more opens that part at page 0; -1 and -2 step to the next and previous page.
    /// Every button and lent lock is reset before the new page is filled, locked and flagged.
    /// </summary>
    public void ShowPanel3Props(int partID)
    {
       

        if(partID >= 0)
        {
            curP3GID = 0;
            curPartID = partID;

            if(bgMove.Length > 0)
                bgMove[partID].Invoke();
        }
        else if(partID == -1)
        {
            curP3GID++;
        }
        else if(partID == -2)
        {
            curP3GID--;
        }


        // Lock buttons are only reset up to the smaller of the two counts; all are returned to the
        // pool parent.
        for(int i = 0; i < panel3PropsImg.Length; i++)
        {
            objMngr = panel3PropsImg[i].gameObject.GetComponent<ObjManager>();
            if(i < rewardBtns.Length)
            {
                rewardBtns[i].SetActive(false);
                rewardBtns[i].transform.SetParent(rewardBtnsParent.transform);
                rewardBtns[i].GetComponent<ObjManager>().myParts[0] = null;
            }
            objMngr.isDragable = true;
            objMngr.btn.EnableDrag(true);
            objMngr.btn.SetActive(false);
        }

        SetPanel3PropsSprites(partID);

        RewardCheck();
        DragCheck();

        if(isScrollAvailable)
        {
            panel3S.SetActive(true);
            panel3S.GetComponent<Animator>().Play("Pane3Anim");
        }
        else 
        {
            // With p3Groups[part] "333", page 0 shows only down, page 2 only up, page 1 both; a
            // one-page "5" shows neither.
            if(curP3GID == 0)
            {
                p3BtnDown.SetActive(p3Groups[curPartID].Length > 1);
                p3BtnUp.SetActive(false);
            }
            else if(curP3GID == p3Groups[curPartID].Length - 1)
            {
                p3BtnDown.SetActive(false);
                p3BtnUp.SetActive(true);
            }
            else
            {
                p3BtnDown.SetActive(true);
                p3BtnUp.SetActive(true);
            }

            panel3.SetActive(true);
            // The In trigger plays only when a part is opened, not when paging.
            if(partID >= 0)
                panel3.GetComponent<Animator>().SetTrigger("In");
        }

        SettingsManager.Instance.BtnClickSnd();


    }

    /// <summary>
    /// Finds where the current page starts in the flat prop arrays. With p3Groups[1] "42",
    /// panel3PropsCount 6 and page 1: curItemCount 2, groupOffset 4, indx 6+4 = 10, so buttons 0
    /// and 1 show props 10 and 11. Scroll mode shows every button from curPartID *
    /// p3ContentPropsCount.
    /// </summary>
    void SetPanel3PropsSprites(int partID)
    {
        int indx = 0;

        if(isScrollAvailable)
        {
            curItemCount = panel3PropsImg.Length;
            indx = curPartID * p3ContentPropsCount;
        }
        else 
        {
            curItemCount = int.Parse(p3Groups[curPartID][curP3GID].ToString());
            int groupOffset = 0;
            for (int i = 0; i < curP3GID; i++)
            {
                groupOffset += int.Parse(p3Groups[curPartID][i].ToString());
            }

            indx = curPartID * panel3PropsCount + groupOffset;
        }
        print("curItemCount---->"+indx);

        // The first curItemCount buttons, handed to CommonManager.SetSpriteG for auto layout.
        GameObject[] tempBtns = new GameObject[curItemCount]; 
        for (int i = 0; i < tempBtns.Length; i++)
        {
            tempBtns[i] = panel3PropsImg[i].gameObject;
        }

        // totalHeight starts at minus one gap so that n items add up to their heights plus n-1 gaps. Two
        // 100-high items with a 20 gap give -20+120+120=220.
        float totalHeight = -propsGaps[curPartID];

        for (int i = 0; i < curItemCount; i++)
        {

                // A null button image leaves that button hidden and out of totalHeight.
                if( panel3PropsSpr[indx+i] != null)
                {
                    objMngr = panel3PropsImg[tempIndx+i].gameObject.GetComponent<ObjManager>();
                    if(AutoButtonPosition)
                        CommonManager.SetSpriteG(objMngr.btn, panel3PropsSpr[indx+i], panel3, Panel3PropsParent, tempBtns);
                    else
                    {
                        // At Bag grade 4, part 2's size becomes 50; the change stays in the array
                        // for later calls.
                        if(levelMode == "Bag" && Grade == 4)
                        {
                            IndividualPropSize[2] = 50;
                        }
                        CommonManager.SetSprite(objMngr.btn, panel3PropsSpr[indx+i], IndividualPropSize[curPartID]);
                    }
                        
                    if(modelPropsClrs.Length > 0)
                        objMngr.btn.SetColor(modelPropsClrs[indx+i]);
                            
                    // The button's name carries the prop ID as text, which EndDrag parses back, so
                    // it must stay numeric.
                    objMngr.myID = indx+i;

                    objMngr.btn.name = (indx+i).ToString();

                    RectTransform tempRT = objMngr.GetComponent<RectTransform>();
                    totalHeight += tempRT.sizeDelta.y + propsGaps[curPartID];            
                    objMngr.btn.SetActive(true);
                }
        }

        if(AutoButtonPosition)
            CommonManager.checkHeight();
        else if(!isScrollAvailable)
        {
            // Manual layout stacks the buttons top to bottom, centred on the parent; auto layout
            // leaves this to CommonManager.checkHeight.
            RectTransform rect = null;
            
            for (int i = 0; i < curItemCount; i++)
            {  
                
                rect = panel3PropsImg[i].gameObject.GetComponent<RectTransform>();
                // With totalHeight 220 and 100-high items, the first centre sits at (220-100)/2 =
                // 60 and the next at 60 - (100+100)/2 - 20 = -60, so the stack spans 110 to -110.
                if(i==0)
                {
                    
                    rect.anchoredPosition = Vector2.zero;
                    rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, rect.anchoredPosition.y + (totalHeight - rect.sizeDelta.y) / 2);
                }
                else
                {
                    // Each button starts at the previous one's position, keeping its x, then moves
                    // down by half of both heights plus the gap.
                    panel3PropsImg[i].transform.position = panel3PropsImg[i-1].transform.position;
                    RectTransform prevRect = panel3PropsImg[i-1].gameObject.GetComponent<RectTransform>();
                    
                    
                    
                    
                    rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, rect.anchoredPosition.y - (rect.sizeDelta.y + prevRect.sizeDelta.y) / 2 - propsGaps[curPartID]);    
                }
                
            }
        }


    }

    /// <summary>
    /// For each shown button whose ID is locked, lends the next pool lock, places it over the prop,
    /// sizes its first child to the prop, disables the prop's drag and links both via myParts[0].
    /// The pool needs as many children as locked props on one page.
    /// </summary>
    void RewardCheck()
    {
        if(isRewardAvailable == true)
        {
            if(rewdCoin!=null)
                rewdCoin.RewardCheck();

            rewardBtnCount = 0;

            for (int i = 0; i < curItemCount; i++)
            {
                objMngr = panel3PropsImg[tempIndx+i].gameObject.GetComponent<ObjManager>();

                for (int j = 0; j < rewardIds.Length; j++)
                {
                    if (objMngr.myID == rewardIds[j] && objMngr.btn.activeSelf)
                    {
                        
                        if(rewardChecks[j] == 0)
                        {
                                GameObject g = rewardBtns[rewardBtnCount];
                                
                                if(isScrollAvailable)
                                    g.transform.SetParent(panel3Content.transform);
                                else
                                    g.transform.SetParent(Panel3PropsParent.transform);

                                g.name = "Reward"+objMngr.myID;
                                g.GetComponent<ObjManager>().myID = objMngr.myID;
                                g.GetComponent<ObjManager>().myParts[0] = objMngr.btn;

                                g.SetActive(true);
                                g.transform.SetAsLastSibling();
                                g.transform.position = objMngr.btn.transform.position;
                                Vector3 pos = g.GetPosition();
                                g.SetPosition(pos.x + rewardBtnOffset.x, pos.y + rewardBtnOffset.y, pos.z);
                            
                                objMngr.btn.EnableDrag(false);
                                objMngr.myParts[0] = rewardBtns[rewardBtnCount];

                                float wd = objMngr.btn.GetComponent<RectTransform>().sizeDelta.x;
                                float hd = objMngr.btn.GetComponent<RectTransform>().sizeDelta.y;
                                
                                if(g.transform.GetChild(0)!=null)
                                {
                                    g.transform.GetChild(0).localPosition = Vector3.zero;
                                    Vector3 pos1 = g.transform.GetChild(0).gameObject.GetPosition();
                                    g.transform.GetChild(0).gameObject.SetPosition(pos1.x + (rewardBtnOffset.x*-1f), pos1.y + (rewardBtnOffset.y*-1f), pos1.z);
                                
                                    g.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(wd,hd);
                                }

                                rewardBtnCount++;
                        }


                            // Stops at the first matching reward ID, locked or not.
                            break;
                    }
                    
                }
            }
        }

    }

    /// <summary>
    /// ShowPanel3Props set every button draggable first, so only current props listed in
    /// nonDragableIds end up false.
    /// </summary>
    void DragCheck()
    {
        for (int i = 0; i < nonDragableIds.Length; i++)
        {
            for (int j = 0; j < curItemCount; j++)
            {
                    objMngr = panel3PropsImg[j].gameObject.GetComponent<ObjManager>();

                    if(objMngr.myID == nonDragableIds[i])
                    {
                        objMngr.isDragable = false;
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// 0 shows the first group and 1 the second; other values only play the click.
    /// </summary>
    public void ShowPanel2Group(int n)
    {
        if(n == 0)
        {
            panel2G1.SetActive(true);
            panel2G2.SetActive(false);
        }
        else if(n == 1)
        {
            panel2G1.SetActive(false);
            panel2G2.SetActive(true);
        }
        SettingsManager.Instance.BtnClickSnd();
    }

    /// <summary>
    /// n 0 jumps the content to y 0 (top arrow hidden); any other n jumps to y 500.
    /// </summary>
    public void ShowPanel2Content(int n)
    {
        scrollable = false;
        if(n == 0)
        {
            panel2Content.anchoredPosition = new Vector2(panel2Content.anchoredPosition.x, 0);
            p2BtnUp.SetActive(false);
            p2BtnDown.SetActive(true);
        }
        else
        {
            panel2Content.anchoredPosition = new Vector2(panel2Content.anchoredPosition.x, 500);
            p2BtnDown.SetActive(false);
            p2BtnUp.SetActive(true);
        }

        Invoke("EnableScroll", 0.2f);
        SettingsManager.Instance.BtnClickSnd();
    }

    void EnableScroll()
    {
        scrollable = true;
    }

    /// <summary>
    /// Same as ShowPanel2Content for the prop panel, with 470 as the lower position.
    /// </summary>
    public void ShowPanel3Content(int n)
    {
        scrollable = false;
        if(n == 0)
        {
            panel3Content.anchoredPosition = new Vector2(panel3Content.anchoredPosition.x, 0);
            p3BtnUpS.SetActive(false);
            p3BtnDownS.SetActive(true);
        }
        else
        {
            panel3Content.anchoredPosition = new Vector2(panel3Content.anchoredPosition.x, 470);
            p3BtnDownS.SetActive(false);
            p3BtnUpS.SetActive(true);
        }

        Invoke("EnableScroll", 0.2f);
        SettingsManager.Instance.BtnClickSnd();
    }

    /// <summary>
    /// On a bottom-to-top scrollbar, 1 is the top: near the top only down shows, near the bottom
    /// only up, otherwise both.
    /// </summary>
    public void Scroll2(Scrollbar scrl)
    {
        if(scrollable)
        {
            if(ValueCheck(scrl.value) == 0)
            {
                p2BtnDown.SetActive(true);
                p2BtnUp.SetActive(false);
            }
            else if(ValueCheck(scrl.value) == 2)
            {
                p2BtnDown.SetActive(false);
                p2BtnUp.SetActive(true);
            }
            else
            {
                p2BtnDown.SetActive(true);
                p2BtnUp.SetActive(true);
            }
        }
    }

    public void Scroll3(Scrollbar scrl)
    {
        if(scrollable)
        {
            if(ValueCheck(scrl.value) == 0)
            {
                p3BtnDownS.SetActive(true);
                p3BtnUpS.SetActive(false);
            }
            else if(ValueCheck(scrl.value) == 2)
            {
                p3BtnDownS.SetActive(false);
                p3BtnUpS.SetActive(true);
            }
            else
            {
                p3BtnDownS.SetActive(true);
                p3BtnUpS.SetActive(true);   
            }
        }
    }

    /// <summary>
    /// Above 0.7 gives 0, below 0.3 gives 2, and 0.3 to 0.7 gives 1.
    /// </summary>
    int ValueCheck(float value)
    {
        if(value < 0.3f)
            return 2;
        else if(value > 0.7f)
            return 0;
        else
            return 1;
    }

    

    /// <summary>
    /// Duplicate drags skip the draggable check; on release the object snaps back if farther than
    /// runObjHitVal from the runtime part, otherwise it stays.
    /// </summary>
    public void BeginDragDublicateObj(GameObject obj)
    {
        curObj = obj;
        startPos = obj.transform.position;
    }

    public void OnDragDublicateObj()
    {
        curObj.getMousePosition();
    }

    public void EndDragDublicateObj()
    {
        float dist = Vector3.Distance(modelParts[runtimeObjPartId].transform.position, curObj.transform.position);

        if (dist > runObjHitVal)
        {
            curObj.transform.position = startPos;
        }
        else
        {
            SettingsManager.Instance.DropSnd();
        }
    }

    /// <summary>
    /// curObjMngr is always replaced, but the start position is saved only for draggable buttons;
    /// OnDrag and EndDrag check the same flag, so locked buttons never move.
    /// </summary>
    public void BeginDrag(GameObject obj)
    {
        curObj = obj;
        curObjMngr = obj.GetComponent<ObjManager>();

        if(curObjMngr.isDragable)
        	startPos = obj.transform.position;
    }

    public void OnDrag()
    {
        if(curObjMngr.isDragable)
            curObj.getMousePosition();
    }

    /// <summary>
    /// Parses the prop ID from the button's name and measures to the current part. In the runtime
    /// part, a hit spawns a child object under it; otherwise a hit changes the part's look, saves,
    /// and checks completion. Either way the button returns to its start.
    /// </summary>
    public void EndDrag()
    {
        if(curObjMngr.isDragable)
        {
            if(isScrollAvailable)
                curObj.transform.SetParent(panel3Content.transform);
            

            int ID = int.Parse(curObj.name);

            float dist = Vector2.Distance(modelParts[curPartID].transform.position, curObj.transform.position);
            {
                if(isRuntimeObjCreateMode && curPartID == runtimeObjPartId)
                {
                    if(dist < runObjHitVal)
                    {
                        CommonManager.CreateGameObject(extra, curObj.GetSprite(), curObj.transform.position, modelParts[curPartID].transform, 50);
                        PlayReveal(curObj);
                        LevelDoneCheck();
                    }
                }
                else
                {
                    if(dist < hitValue)
                    {
                    	
						if(isEyeClrChangeMode && curPartID == eyeChangPartId)
						{
							extra.SetColor(eyeClrs[ID]);
						}
						

                        bool isDressPart = false;
                        for (int i = 0; i < dressPartIds.Length; i++)
                        {
                            if(curPartID == dressPartIds[i])
                                isDressPart = true;   
                        }

                        bool isColorPart = false;
                        for (int i = 0; i < colorPartIds.Length; i++)
                        {
                            if(curPartID == colorPartIds[i])
                                isColorPart = true;   
                        }
                        

                        if(modelPartsDummy.Length > 0)//shadow dummybtn present in between..
                        {
                            if(modelPartsDummy[curPartID] != null)//dummybtn presnt for that modelbtn
                            {
                                // ValueUpdate receives this object and the names FillUpdate and
                                // HideDummy(Color), which read fillPartID, so a drop on another
                                // part before 0.8 s passes changes which part they touch.
                                fillPartID = curPartID;
                                // The dummy keeps the old look underneath while the new one fills
                                // from 0 to 1 over 0.8 s; HideDummy then copies the new look into
                                // the dummy.
                                modelParts[curPartID].FillValue(0f);
                                modelPartsDummy[curPartID].SetActive(true);
                                
                                if(!isColorPart)
                                    modelParts[curPartID].ValueUpdate(0f, 1f, 0.8f, gameObject, "FillUpdate", "HideDummy");
                                else
                                {
                                    // The tint is set before the fill so the fill reveals the new
                                    // colour.
                                    modelParts[curPartID].SetColor(modelPropsClrs[ID]);
                                    modelParts[curPartID].ValueUpdate(0f, 1f, 0.8f, gameObject, "FillUpdate", "HideDummyColor");
                                }
                            }
                            else
                            {
                                if(!isDressPart)
                                {
                                    modelParts[curPartID].popUp(0, 1, 0.7f);
                                }
                            }
                        }
                        else 
                        {
                            if(!isDressPart)
                            {   
                                modelParts[curPartID].popUp(0, 1, 0.7f);
                            }
                        }

                        // Colour parts keep their sprite and only the tint changes. Other parts
                        // swap their sprite.
                        if(!isColorPart)
                            modelParts[curPartID].SetSprite(modelPropsSpr[ID], 100f, true);
                        else
                            modelParts[curPartID].SetColor(modelPropsClrs[ID]);


                        rewardParticle.gameObject.SetActive(false);
                        rewardParticle.gameObject.SetActive(true);
                        PlayReveal(modelParts[curPartID]);
                        
                        
                        if(isSpriteSetMode)
                        {
                                // Saved under DecorParts+levelMode+part and read back by
                                // GetModelSprites.
                                PlayerPrefs.SetInt("DecorParts"+levelMode+curPartID, ID);
                        }
                        
                        

                        // Additional mode finishes after any drop; otherwise only once all parts
                        // are done.
                        if(isAdditionlDressup)
                        {
                            LevelDone();
                        }
                        else
                        {
                            LevelDoneCheck();
                        }
                            

                    }
                }

                curObj.transform.position = startPos;
            }
        }
	}

    void FillUpdate(float val)
    {
        modelParts[fillPartID].FillValue(val);
    }

    /// <summary>
    /// HideDummy copies the new sprite and HideDummyColor the new tint into the dummy before hiding
    /// it.
    /// </summary>
    void HideDummy()
    {
        modelPartsDummy[fillPartID].SetSprite(modelParts[fillPartID].GetSprite(), 100f, false);
        modelPartsDummy[fillPartID].SetActive(false);
    }

    void HideDummyColor()
    {
        modelPartsDummy[fillPartID].SetColor(modelParts[fillPartID].GetColor());
        modelPartsDummy[fillPartID].SetActive(false);
    }

    /// <summary>
    /// Moves the particle onto obj and plays it with the reveal sound.
    /// </summary>
    void PlayReveal(GameObject obj)
    {
        SettingsManager.Instance.RevealSnd();
        rewardParticle.gameObject.SetPosition(obj);
        rewardParticle.Play();
    }

    public void OnClick(GameObject obj)
    {
        curObj = obj;

        curObjMngr = obj.GetComponent<ObjManager>();

        // Clicks only log, and only for non-draggable buttons.
        if(!curObjMngr.isDragable)   
                    {
                        print("On click "+curObjMngr.myID);   
                    }
    }

    /// <summary>
    /// Repeat drops on the same part don't raise the count; LevelDone runs once every model part is
    /// flagged.
    /// </summary>
    void LevelDoneCheck()
    {
        noOfPartCompleted = 0;
        isPartsCompleted[curPartID] = true;

        for (int i = 0; i < isPartsCompleted.Length; i++)
        {
            if(isPartsCompleted[i])
                noOfPartCompleted++;
        }

        if(noOfPartCompleted >= isPartsCompleted.Length)
        {
            LevelDone();
        }
    }

	void ShowPanel2()
    {
        if(isScrollAvailable)
        {
            panel2S.SetActive(true);
            panel2.SetActive(false);
        }
        else
        {
            panel2S.SetActive(false);
            panel2.SetActive(true);
            panel2.GetComponent<Animator>().SetTrigger("In");
        }
    }

    /// <summary>
    /// Lock buttons are parented under the active prop panel so they show with it. panel3PropsSpr
    /// must be at least as long as modelPropsSpr for the fallback copy. Auto layout needs at least
    /// four buttons, which it hands to CommonManager with the panel and parent.
    /// </summary>
    void LevelInitiate()
    {
        if(isScrollAvailable)
        {
            panel3PropsImg = new Image[p3ContentPropsCount];

            for (int i = 0; i < panel3PropsImg.Length; i++)
            {
                panel3PropsImg[i] = panel3Content.transform.GetChild(i).GetComponent<Image>();
            }

            scrollable = true;
            rewardBtnsParent.transform.SetParent(panel3S.transform);
        }
        else
        {
            panel3PropsImg = new Image[P3PropsCount];
            print(panel3PropsImg.Length);
            for (int i = 0; i < panel3PropsImg.Length; i++)
            {
                panel3PropsImg[i] = Panel3PropsParent.transform.GetChild(i).GetComponent<Image>();
            }

            rewardBtnsParent.transform.SetParent(panel3.transform);
        }

        rewardBtns = new GameObject[rewardBtnsParent.transform.childCount]; 
        for (int i = 0; i < rewardBtns.Length; i++)
        {
            rewardBtns[i] = rewardBtnsParent.transform.GetChild(i).gameObject;
        }


        for (int i = 0; i < modelPropsSpr.Length; i++)
        {
            if( panel3PropsSpr[i] == null)
            {
                panel3PropsSpr[i] = modelPropsSpr[i];
            }
        }

        if(AutoButtonPosition)
        {
            CommonManager.parentStartY = Panel3PropsParent.transform.localPosition.y;

            CommonManager.Btns = new GameObject[4];
            

            for (int i = 0; i < CommonManager.Btns.Length; i++)
            {
                CommonManager.Btns[i] = panel3PropsImg[i].gameObject;
            }

            CommonManager.panel3 = panel3;
            CommonManager.resize = Panel3PropsParent;
        }

        if(isSpriteGetMode)
        {
            GetModelSprites();
        }


        
    }

    /// <summary>
    /// Each part gets its saved prop, or its first prop when none is saved: with panel3PropsCount
    /// 6, part 3 uses 18. The dummy gets the same look.
    /// </summary>
    void GetModelSprites()
    {
        for (int i = 0; i < modelParts.Length; i++)
        {
            bool isColorPart = false;
            for (int j = 0; j < colorPartIds.Length; j++)
            {
                if(i == colorPartIds[j])
                    isColorPart = true;   
            }

            if(isColorPart)
            {
                if(modelPartsDummy.Length > 0 && modelPartsDummy[i] != null)
                    modelPartsDummy[i].SetColor(modelPropsClrs[PlayerPrefs.GetInt("DecorParts"+levelMode+i, i*panel3PropsCount)]);
                modelParts[i].SetColor(modelPropsClrs[PlayerPrefs.GetInt("DecorParts"+levelMode+i, i*panel3PropsCount)]);
            }
                
            else
            {
                if(modelPartsDummy.Length > 0 && modelPartsDummy[i] != null)
                {
                    modelPartsDummy[i].SetSprite(modelPropsSpr[PlayerPrefs.GetInt("DecorParts"+levelMode+i, i*panel3PropsCount)], 100f, false);
                }
                modelParts[i].SetSprite(modelPropsSpr[PlayerPrefs.GetInt("DecorParts"+levelMode+i, i*panel3PropsCount)], 100f, true);
            }
                
        }
    }

    void LevelDone()
    {
        doneBtn.SetActive(true);
    }

    /// <summary>
    /// Plays the closing animations, disables drag on this object, optionally hides it, invokes
    /// OnComplete, and in runtime-object mode stores the runtime part's count in
    /// CommonManager.objCount.
    /// </summary>
    public void LevelFinished()
    {
        SettingsManager.Instance.BtnClickSnd();
        doneBtn.SetActive(false);
        
        panel2.GetComponent<Animator>().Play("Pane2AnimR");
        panel3.GetComponent<Animator>().Play("Pane3AnimR");

        gameObject.EnableDrag(false);
        if (isLastHide)
            gameObject.SetActive(false);
        
        
        OnComplete.Invoke();
        if(isRuntimeObjCreateMode)
        {
            CommonManager.objCount = modelParts[runtimeObjPartId].Length();
            for (int i = 0; i < CommonManager.objCount; i++)
            {
                
            }
        }
            
    }
    
    
     /// <summary>
     /// Ends with Out triggers on both panels and shows nB and pB again.
     /// </summary>
     public void HidePanels()
    {
        SettingsManager.Instance.BtnClickSnd();
        doneBtn.SetActive(false);
         if(nB!=null)
            nB.SetActive(true);
        if(pB!=null)
            pB.SetActive(true);
            panel2.GetComponent<Animator>().SetTrigger("Out");
               panel3.GetComponent<Animator>().SetTrigger("Out");
    }
    /// <summary>
    /// Saves levelMode+Fin as 1 and shows the next and more buttons, plus the house ad when found.
    /// </summary>
    public void LevelFinished1()
    {
        PlayerPrefs.SetInt(levelMode+"Fin", 1);
        nextBtn.SetActive(true);
        SettingsManager.Instance.LevelFinishSnd();
        
        if(hAd != null)
            hAd.SetActive(true);
        
            moreBtn.SetActive(true);
    }

}
