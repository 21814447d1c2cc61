/*
 * Runs a drag-to-clean interaction. Each drag event moves the tool to the pointer, and targets
 * within hitValue of the hit point change: they fade out, fill in, or in rigid-body mode get their
 * physics turned on after enough contact. Each change also rescales the bar object to show
 * progress. ShowTool sets isCleanStart, which gates BeginDrag, onDrag and EndDrag, and drags run
 * in the order begin, drag, end because BeginDrag saves the position, sprite and parent that
 * EndDrag restores. When progress reaches loadingend, ProgressEndCheck ends the session. DoInvoke
 * then either switches to a paste stage (cleanId 1 becomes 2) or raises OnComplete.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CleanToolControl : MonoBehaviour
{


    public GameObject nextBtn;
    public GameObject moreBtn;
    public GameObject doneBtn;
    public GameObject hAd;
    public GameObject arrow;
    public GameObject hand;
    public GameObject loader;
    public GameObject bar;
    public GameObject toolHit;
    public GameObject animator;
    public GameObject shamppastParent;
    public GameObject bloodParent;
    public GameObject animShamp;
    public GameObject runObj;
    public GameObject myPopup;
    public GameObject myPart;
    public Transform dragParent;

    public int soundIndex;
    public int cleanId;
    public int particleEmitRate;

    public string LevelName;

    public float hitValue;
    public float fadeValue;

    /// <summary>
    /// ProgressEndCheck ends the session once scaleVal is at or above this value, so with 0.98 a
    /// bar at 0.985 already counts as finished.
    /// </summary>
    public float loadingend = 0.98f;

    public bool defaultStart;
    public bool isParticleOnType;
    public bool isPlusMode;
    public bool isLastHide;
    public bool isRigBodyMode;

    public ParticleSystem rewP;

    public ParticleSystem cleanParticle;

    public Sprite dragSpr;
    public GameObject[] dust;
    public GameObject[] dust1;
    public float scaleVal;

    public UnityEvent OnComplete;

    private int curStep;
    private int showerMode;
    private int childIndex;

    private float dist;
    private float dustRigCount;
    /// <summary>
    /// Contact total a rigid-body dust item must reach before its physics is enabled; it grows by
    /// fadeValue per drag event, so fadeValue 0.1 needs about ten events in range.
    /// </summary>
    private float rigBodyHitTime = 1;


    /// <summary>
    /// Set by ShowTool and cleared when progress completes or AnimShamp finishes; the gated drag
    /// handlers do nothing while it is false.
    /// </summary>
    private bool isCleanStart;

    /// <summary>
    /// Start position of the dragged object; EndDrag, EndDragShamp and BeginDragShamp use it to
    /// snap the object back after a drag.
    /// </summary>
    private Vector3 Pos;
    private Sprite mySpr;
    /// <summary>
    /// Together with childIndex, records where the tool sat in the hierarchy so EndDrag can put it
    /// back after it was moved under dragParent.
    /// </summary>
    private Transform tempParent;

    private GameObject curObj;
    private GameObject curHitObj;
    private GameObject endObj;


    /// <summary>
    /// Accumulated contact per dust item, indexed like dust and dustRigs.
    /// </summary>
    private float[] dustHitTimes;

    private Rigidbody2D[] dustRigs;
    private GameObject[] shampPastes;
    private GameObject[] bloods;


    private SettingsManager settingMngr;


    void Start()
    {
        if (isRigBodyMode)
        {
            // Both arrays are parallel to dust and are built only in rigid-body mode, which is the
            // only mode whose onDrag branch reads them.
            dustHitTimes = new float[dust.Length];

            dustRigs = new Rigidbody2D[dust.Length];

            for (int i = 0; i < dustRigs.Length; i++)
            {
                dustRigs[i] = dust[i].GetComponent<Rigidbody2D>();
            }
        }

        // With defaultStart the tool shows itself on Start; otherwise it waits until
        // StartCleanTool is called.
        if (defaultStart)
        {
            StartCleanTool();
        }
    }

    public void StartCleanTool()
    {
        // With a popup assigned, the popup is shown and ShowTool runs only when LevelName is
        // "BUSIN"; with no popup the tool is shown at once.
        if (myPopup != null)
        {
            myPopup.SetActive(true);
            if (LevelName == "BUSIN")
            {
                ShowTool();
            }
        }
        else
        {
            ShowTool();
        }
    }

    /// <summary>
    /// Start clean process
    /// </summary>
    private void ShowTool()
    {
        // enable tool
        gameObject.SetActive(true);

        // show animation with opa 0 to 1
        gameObject.VisibleObj(true);

        isCleanStart = true;

        // if clean things are avail ( spuge, clothes, dust )
        if (dust.Length > 0)
        {
            // endObj is the target the hint hand points to: the first dust item, or else the first
            // paste child when there is no dust.
            endObj = dust[0];
        }
        else
            // if its shampaste
            if (shamppastParent != null)
        {
            // shampPastes stays null unless there is no dust and a paste parent exists;
            // onDragFinger, AnimShamp and the cleanId 1 branch of DoInvoke index it.
            shampPastes = new GameObject[shamppastParent.transform.childCount];
            shampPastes.getObjectsFromGroup(shamppastParent);
            endObj = shampPastes[0];
        }

        // check for blood if
        if (bloodParent != null)
        {
            // onDragFinger fades bloods[i] together with shampPastes[i], so the blood group needs
            // at least as many children as the paste group.
            bloods = new GameObject[bloodParent.transform.childCount];
            bloods.getObjectsFromGroup(bloodParent);
        }

        // show drag indictor
        // if avail endobj is a pointing object
        if (endObj != null)
        {
            hand.arrowhandAnim(gameObject, endObj);
        }
    }

    void Update()
    {
    }

    public void BeginDrag()
    {
        if (isCleanStart == true)
        {
            // hide hand
            hand.HideHand();

            // BeginDrag always drags this component's own object, unlike BeginDragShamp, which
            // drags an object passed in.
            curObj = gameObject;
            Pos = curObj.transform.position;
            loader.SetActive(true);

            // playing sound
            setSounds();

            // if its spoon
            if (cleanId == 0)
            {
                // For cleanId 0 the rotation is zeroed at drag start; EndDrag zeroes it again for
                // every tool.
                curObj.SetRotation(0, 0, 0);
            }

            if (cleanParticle != null)
                cleanParticle.gameObject.SetActive(true);

            if (dragSpr != null)
            {
                // The current sprite is saved before the swap so EndDrag can restore it, and
                // EndDrag does so only when dragSpr is set.
                mySpr = curObj.GetSprite();
                curObj.SetSprite(dragSpr);
            }


            if (animator != null)
            {
                animator.EnableAnimation(true);
            }

            // hit this toolObj if hits Dust Obj target
            // else  hit toolObj withitself as tool
            if (toolHit != null)
            {
                // curHitObj is the point measured against each target in onDrag: the toolHit child
                // if one is assigned, otherwise the tool itself.
                curHitObj = toolHit;
            }
            else
            {
                curHitObj = curObj;
            }


            if (dragParent != null)
            {
                // Sibling index and parent are stored before reparenting under dragParent, so
                // EndDrag can restore the exact slot in the hierarchy.
                childIndex = curObj.transform.GetSiblingIndex();
                tempParent=curObj.transform.parent;
                curObj.transform.SetParent(dragParent);
            }
        }
    }

    /// <summary>
    /// Only records the object and its start position; unlike BeginDrag there is no sound, loader,
    /// sprite swap or reparenting.
    /// </summary>
    public void BeginDragShamp(GameObject obj)
    {
        if (isCleanStart == true)
        {
            // hide hand
            hand.HideHand();

            curObj = obj;
            Pos = curObj.transform.position;
        }
    }

    /// <summary>
    /// Not gated by isCleanStart: it starts the sound, hides runObj and the arrow, and shows the
    /// loader whenever it is called.
    /// </summary>
    public void BeginDragfinger()
    {
        setSounds();
        runObj.SetActive(false);
        loader.SetActive(true);
        arrow.SetActive(false);
    }

    /// <summary>
    /// Deactivates a released dust item one second after its physics was enabled, giving the
    /// simulated body that long on screen.
    /// </summary>
    IEnumerator DestroyRigObj(int n)
    {
        yield return new WaitForSeconds(1f);
        dust[n].SetActive(false);
    }

    /// <summary>
    /// Called for every drag event. It moves curObj to the pointer, then applies one of three
    /// modes: rigid-body release, fade-out (the default), or fill-in (plus mode).
    /// </summary>
    public void onDrag()
    {
        if (isCleanStart == true)
        {
            print("Enter");
            curObj.getMousePosition();

            // rigbody mode
            if (isRigBodyMode)
            {
                print("1");
                for (int i = 0; i < dust.Length; i++)
                {
                    // check for if not hit for rigbody obj
                    if (dustRigs[i].simulated == false)
                    {
                        //check for distance to activate effect
                        dist = curHitObj.getDistance(dust[i]);
                        if (dist < hitValue)
                        {
                            if (dustHitTimes[i] < rigBodyHitTime)
                            {
                                dustHitTimes[i] += fadeValue;
                            }
                            else
                            {
                                dustRigs[i].simulated = true;
                                dustRigCount++;
                                // dustRigCount is a float, so this division is fractional rather
                                // than integer division.
                                scaleVal = dustRigCount / dust.Length;
                                print(dustRigCount);
                                bar.transform.localScale = new Vector3(scaleVal, 1, 1);
                                StartCoroutine(DestroyRigObj(i));
                                ProgressEndCheck();
                            }
                        }
                    }
                }
            }
            else
            if (isPlusMode == false)
            {
                print("22");
                for (int i = 0; i < dust.Length; i++)
                {
                    //check for if not faded completly by small amount
                    if (dust[i].getAlpha() > 0)
                    {
                        //check for distance to activate effect
                        dist = curHitObj.getDistance(dust[i]);
                        if (dist < hitValue)
                        {
                            dust[i].setAlpha(dust[i].getAlpha() - fadeValue);
                            // if there too others object
                            if (dust1.Length > 0)
                            {
                                dust1[i].setAlpha(dust1[i].getAlpha() + fadeValue);
                            }

                            if (animator != null)
                            {
                                animator.EnableAnimation(true);
                            }

                            // Progress is one minus the dust array's alpha value divided by the
                            // item count, so less remaining alpha gives a fuller bar; myPart's
                            // alpha follows the same value.
                            scaleVal = dust.getAlpha() / dust.Length;
                            scaleVal = 1 - scaleVal;
                            bar.transform.localScale = new Vector3(scaleVal, 1, 1);

                            // myPart alpha update
                            if (myPart != null)
                            {
                                myPart.setAlpha(scaleVal);
                            }

                            ProgressEndCheck();
                        }
                    }
                }
            }
            else  // its plus mode
            {
                print("333");
                for (int i = 0; i < dust.Length; i++)
                {
                    //check for if not faded completly  or
                    // if not fully filled or unveil
                    if (dust[i].getAlpha() < 1)
                    {
                        print("Comeee");
                        //check for distance to activate effect
                        dist = curHitObj.getDistance(dust[i]);
                        if (dist < hitValue)
                        {
                            dust[i].setAlpha(dust[i].getAlpha() + fadeValue);
                            if (dust1.Length > 0)
                            {
                                dust1[i].setAlpha(dust1[i].getAlpha() - fadeValue);
                            }
                            scaleVal = dust.getAlpha() / dust.Length;

                            bar.transform.localScale = new Vector3(scaleVal, 1, 1);


                            // myPart alpha update
                            if (myPart != null)
                            {
                                myPart.setAlpha(scaleVal);
                            }

                            ProgressEndCheck();
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Moves runObj to the pointer and fades each visible paste within a fixed 0.5 distance, along
    /// with the blood at the same index. ProgressEndCheck runs for every visible paste, whether or
    /// not it was in range.
    /// </summary>
    public void onDragFinger()
    {
        runObj.getMousePosition();
        for (int i = 0; i < shampPastes.Length; i++)
        {
            if (shampPastes[i].getAlpha() > 0)
            {
                dist = runObj.getDistance(shampPastes[i]);
                if (dist < 0.5f)
                {
                    shampPastes[i].setAlpha(shampPastes[i].getAlpha() - fadeValue);
                    bloods[i].setAlpha(bloods[i].getAlpha() - fadeValue);
                    scaleVal = shampPastes.getAlpha() / shampPastes.Length;
                    scaleVal = 1 - scaleVal;
                    bar.transform.localScale = new Vector3(scaleVal, 1, 1);
                }
                ProgressEndCheck();
            }
        }
    }


    public void onDragShamp()
    {
        // Only follows the pointer; there is no hit testing for this kind of drag.
        curObj.getMousePosition();
    }

    /// <summary>
    /// Undoes BeginDrag: it restores the sprite, parent and sibling slot, returns to the start
    /// position and zeroes the rotation. Because of the isCleanStart gate it does nothing after a
    /// session has ended.
    /// </summary>
    public void EndDrag()
    {
        if (isCleanStart == true)
        {

            if (cleanParticle != null)
            {
                cleanParticle.gameObject.SetActive(false);
            }

            if (dragSpr != null)
            {
                curObj.SetSprite(mySpr);
            }

            if (animator != null)
            {
                animator.EnableAnimation(false);
            }

            SettingsManager.Instance.StopSounds();

            if(dragParent!=null)
            {
                curObj.transform.SetParent(tempParent);
                curObj.transform.SetSiblingIndex(childIndex);
            }

            curObj.transform.position = Pos;
            curObj.SetRotation(0, 0, 0);
        }
    }


    public void EndDragShamp()
    {
        // A drop within hitValue of the paste parent hides the dragged object, makes it
        // undraggable and starts AnimShamp; in both cases it then returns to its start position.
        dist = curObj.getDistance(shamppastParent);
        if (dist<hitValue)
        {
            curObj.EnableDrag(false);
            curObj.VisibleObj(false);
            StartCoroutine(AnimShamp());
        }
        else
        {
            curObj.SetPosition(Pos);
        }

        SettingsManager.Instance.StopSounds();
        curObj.transform.position = Pos;
    }

    public void EndDragFinger()
    {
        // Finger drags only stop the sound when they end.
        SettingsManager.Instance.StopSounds();
    }


    public void EndDragZoom()
    {
        // Only cleanId 5 reacts. Each active dust item in range is hidden, the reward particle
        // plays at it, and progress grows by 1 / dust.Length; with 4 items each adds 0.25, and the
        // fourth reaches 1.0, which is past loadingend.
        if (cleanId == 5)
        {
            for (int i = 0; i < dust.Length; i++)
            {
                //check for distance to activate effect
                dist = curObj.getDistance(dust[i]);
                if (dist < hitValue && dust[i].activeSelf == true)
                {
                    dust[i].SetActive(false);
                    rewP.gameObject.SetPosition(dust[i]);
                    rewP.Play();
                    scaleVal += 1f / dust.Length;
                    bar.transform.localScale = new Vector3(scaleVal, 1, 1);
                    loader.SetActive(true);
                }

                ProgressEndCheck();
            }
        }
    }



    /// <summary>
    /// Moves animShamp across the active pastes. Each one is scaled over 0.7 s, then animShamp
    /// moves to the next paste if that one is active. Afterwards the session ends, the dragged
    /// object reappears and LevelEnd runs.
    /// </summary>
    IEnumerator AnimShamp()
    {
        animShamp.SetActive(true);
        animShamp.SetPosition(shampPastes[0]);

        for (int i = 0; i < shampPastes.Length; i++)
        {
            if (shampPastes[i].activeSelf)
            {
                shampPastes[i].scaleTo(1, 1, 1, 0.7f);
                yield return new WaitForSeconds(0.7f);
                if (i + 1 != shampPastes.Length)
                {
                    if (shampPastes[i + 1].activeSelf)
                    {
                        animShamp.moveTo(animShamp, shampPastes[i + 1], 0.7f);
                        yield return new WaitForSeconds(0.7f);
                    }
                }
            }
        }

        isCleanStart = false;
        curObj.VisibleObj(true);
        curObj.EnableDrag(false);
        animShamp.SetActive(false);

        LevelEnd();
    }

    private void setSounds()
    {
        // The sound index is chosen per tool in the inspector.
        SettingsManager.Instance.PlayParticleSnd(soundIndex);
    }

    /// <summary>
    /// Will Check for the End Screen Condition
    /// </summary>
    private void ProgressEndCheck()
    {
        if (scaleVal >= loadingend)
        {
            EndDrag();

            if (cleanId == 0)
            {
                showerMode++;
            }
            curStep++;
            scaleVal = 0;

            if (isPlusMode == false)
            {
                // In fade-out mode any dust still partly visible is cleared completely when the
                // session ends.
                dust.setAlpha(0);
            }
            loader.SetActive(false);
            // The bar is reset to 0.01 wide rather than zero.
            bar.transform.localScale = new Vector3(0.01f, 1, 1);

            curObj.EnableDrag(false);
            isCleanStart = false;
            LevelEnd();
        }
    }

    private void LevelEnd()
    {
        DoInvoke();
    }


    /// <summary>
    /// Moves to the next stage or finishes. cleanId 1 becomes the paste stage (cleanId 2): the
    /// arrow points at the first paste and the paste group becomes draggable. Any other id raises
    /// OnComplete. In every case this object stops being draggable and may be hidden.
    /// </summary>
    private void DoInvoke()
    {
        // lobtu for shampoo
        if (cleanId == 1)
        {
            cleanId = 2;
            arrow.SetPositionAndVisible(shampPastes[0]);
            shamppastParent.EnableDrag(true);
        }
        else
        {
            OnComplete.Invoke();
        }

        gameObject.EnableDrag(false);

        if (isLastHide == true)
        {
            gameObject.SetActive(false);
        }
    }


    //buttons enables
    public void LevelFinished1()
    {
        // The next and more buttons are required; hAd is shown only when it is assigned.
        nextBtn.SetActive(true);
        if (hAd != null)
        {
            hAd.SetActive(true);
        }
        moreBtn.SetActive(true);
    }


    public void BoolTrue()
    {
    }

}
