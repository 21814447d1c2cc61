/*
 * Runs a drag-and-drop panel where the player drags one of several options onto a target part to
 * change its sprite. BeginDrag copies the picked option onto runObj, which is moved through Drag.
 * EndDrag applies the option when runObj ends within hitValue of part, optionally with a fill
 * reveal, a pop or an end animation. The choice can be saved under "DecorParts"+levelMode and
 * restored by Start. FromDone then closes the panel and, through DoLevelEnd, raises OnComplete.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SimpleDressup : MonoBehaviour
{

    public GameObject arrow;
    public GameObject hand;
    public GameObject nextBtn;
    public GameObject moreBtn;
    public GameObject runObj;
    public GameObject doneBtn;
    public GameObject part;
    public GameObject partDummy;
    public GameObject endAnimObj;
    public GameObject extra;
    public ParticleSystem rewP;
    public GameObject hAd;
    public float hitValue;
    public bool isDefaultStart;
    public bool isSpriteGetMode;
    public bool isSpriteSetMode;
    public bool isLastHide;
    public bool isPopMode;
    public bool isSprChangeMode;
    public bool isFirstMove;
    public string levelMode;

    public GameObject[] panelProps;
    public GameObject[] movePoses;
    public Sprite[] partSprs;
    public Sprite[] dragSprs;
    public Sprite[] partTotalSprs;

    public UnityEvent OnComplete;

    
    
    
    
    
    private int curId;
    private int count;
    private int styleId;
    private float dist;
    private bool isFirst;
  
    private Vector3 startPos;
    private Sprite curSpr;
    private GameObject curObj;
    // Use this for initialization
    void Start()
    {
      
        // The panel starts hidden; StartPanel shows it, here at once when isDefaultStart is set,
        // otherwise when called from outside.
        this.gameObject.SetActive(false);
        if (isSpriteGetMode)
        {

            // Restores the option saved by EndDrag, falling back to index 0 when nothing is saved;
            // partDummy gets it too, so the next fill reveal starts from it.
            partDummy.SetSprite(partSprs[PlayerPrefs.GetInt("DecorParts" + levelMode, 0)], 100f, false);
            part.SetSprite(partSprs[PlayerPrefs.GetInt("DecorParts" + levelMode, 0)]);
            
          }
        if (isDefaultStart)
        {
            StartPanel();
        }
        
    }


    public void StartPanel()
    {

        this.gameObject.SetActive(true);
        if (isFirstMove)
        {
            // Slides the panel to movePoses[1] and calls StartHand when the tween ends, so the
            // hint hand appears only after the move.
            this.gameObject.moveToEffect(this.gameObject, movePoses[1], iTween.EaseType.spring, 1, this.gameObject, "StartHand");
        }
        else {
            StartHand();
        }
        if (isSprChangeMode) {
            SetPanelPropsSpr();
        }
    }


    void StartHand()
    {

        hand.arrowhandAnim(this.gameObject,part,1);
    }




    void SetPanelPropsSpr() {
        partSprs = new Sprite[panelProps.Length];
        styleId=PlayerPrefs.GetInt(levelMode,1);
        // Options come in blocks of panelProps.Length sprites per style, e.g. 4 props with style 2
        // read partTotalSprs[8] to [11]; the style is 1 when levelMode has no saved value.
        int startIndex = styleId * panelProps.Length;
        int j = 0;
        for (int i = startIndex; i < startIndex + panelProps.Length; i++)
        {
            partSprs[j] = partTotalSprs[i];
            panelProps[j].SetSprite(partTotalSprs[i]);
            j++;
        }
    }

   public void BeginDrag(GameObject obj)
    {
        hand.HideHand();
        curObj = obj;
        curObj.setAlpha(0);
        curSpr = obj.GetSprite();
        // curId comes from the option's name, so the name must parse as an integer; if NameCheck
        // fails, curId keeps its last value.
        if (curObj.NameCheck()) {
        curId = int.Parse(obj.name);
             }
        startPos = obj.transform.position;
        runObj.SetRotation(obj);
        runObj.SetScale(obj);
        // The matching drag sprite is used when one is set, otherwise the option's own sprite.
        if (dragSprs.Length > 0)
        {
            if (dragSprs[curId] != null)
            {
                runObj.SetSprite(dragSprs[curId]);
            }
            else
            {
                runObj.SetSprite(curSpr);
            }
        }
        else
        {
            runObj.SetSprite(curSpr);
        }
          runObj.SetActive(true);
        

    }

   public void Drag()
    {
        runObj.getMousePosition();
    }

   public void EndDrag()
    {

        dist = runObj.getDistance(part);
        // A miss changes nothing except the alpha and runObj reset at the end.
        if (dist < hitValue)
        {
			if(extra!=null){
				extra.SetActive(false);
			}
            if (partDummy != null)
            {
                // On the first hit the dummy keeps the sprite it already has; on later hits it
                // takes part's current sprite, so the old look stays under part while part fills
                // from 0 to 1 through FillUpdate, after which HideDummy hides it.
                if (!isFirst)
                {

                    isFirst = true;
                }
                else
                {
                    partDummy.SetSprite(part.GetSprite());
                }
                part.FillValue(0);
                part.ValueUpdate(0, 1, 1, this.gameObject, "FillUpdate", "HideDummy");
            }
            else if (isPopMode)
            {
                part.popUp(0, 1, .7f);
            }
            if (endAnimObj != null)
            {
                endAnimObj.Play("Anim",true);
                endAnimObj.SetSprite(dragSprs[curId]);
            }
            // Set after the fill has been reset to 0, so the new sprite grows in over the dummy.
            part.SetSprite(partSprs[curId]);
            if (isSpriteSetMode)
            {
                // Saved so that Start can restore this option when isSpriteGetMode is on.
                PlayerPrefs.SetInt("DecorParts" +levelMode,curId);
            }
            PlayReveal(part);
            doneBtn.SetActive(true);
        }

        curObj.setAlpha(1);
        runObj.SetActive(false);
        
    }

    void FillUpdate(float val)
    {
        part.FillValue(val);
     }

    void HideDummy() {
        partDummy.SetActive(false);
        if (endAnimObj != null)
        {
            endAnimObj.SetActive(false);
		}
    }

    void PlayReveal(GameObject obj)
    {
		SettingsManager.Instance.RevealSnd();
        rewP.gameObject.SetPosition(obj);
        rewP.Play();
    }

    public void FromDone()
    {
          doneBtn.SetActive(false);
        // Plays popUp from 1 to 0 on the panel and calls DoLevelEnd when it finishes.
        this.gameObject.popUp(1,0,.7f,this.gameObject,"DoLevelEnd");
    }

    void DoLevelEnd() {

        this.gameObject.EnableDrag(false);
        // With isLastHide the panel moves to movePoses[0] and is deactivated before OnComplete
        // fires; otherwise OnComplete fires at once and the panel stays active.
        if (isLastHide)
        {
            this.gameObject.moveToEffect(this.gameObject, movePoses[0], iTween.EaseType.spring, 1,this.gameObject,"DoInvoke");
        }
        else
        {
            OnComplete.Invoke();
        }

    }
    void DoInvoke() {
        this.gameObject.SetActive(false);
        OnComplete.Invoke();
    }



    public void LevelEnd()
    {
        nextBtn.SetActive(true);
        if (hAd != null)
        {
            hAd.SetActive(true);
		}
        moreBtn.SetActive(true);
    }


}
