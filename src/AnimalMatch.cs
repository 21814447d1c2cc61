/*
 * Runs a mix-and-match puzzle where three buttons cycle the head, body and tail sprites of an
 * animal. BtnClicked advances one counter, then CheckAnimalMatch looks for all three counters
 * being equal. A match marks one of four ticks with a star burst and a sound, and AnimalBtnShuffle
 * re-rolls the counters. When four ticks are showing, dragging on every button is turned off and
 * the done and more buttons appear. Each sprite array needs at least four entries, and Tick needs
 * at least four.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class AnimalMatch : MonoBehaviour
{
    public GameObject Head, body, Tail, dneBtn, NextBtn, MoreBtn,HAd;
    public GameObject[] btns, Tick;
    public Sprite[] HeadSpr, BodySpr, TailSpr;
    /// <summary>
    /// Each counter holds the sprite index being shown, except that -1 stands for index 3 after a
    /// wrap. The counters must be in the range 0 to 3 at Start.
    /// </summary>
    public int HeadCount, BodyCount, TailCount, tickCount, FinishCount;
    public int Hcountrand, Bcountrand, Tcountrand;
  
    public ParticleSystem StarP;
    // Start is called before the first frame update
    void Start()
    {
        dneBtn.SetActive(false);
        MoreBtn.SetActive(false);
        NextBtn.SetActive(false);
        for (int i = 0; i < Tick.Length; i++)
        {
            Tick[i].SetActive(false);
        }
        Head.SetSprite(HeadSpr[HeadCount]);
        body.SetSprite(BodySpr[BodyCount]);
        Tail.SetSprite(TailSpr[TailCount]);
    }

    public void BtnClicked(int a)
    {
      if (a == 0)
        {
            HeadCount++;
            Head.SetSprite(HeadSpr[HeadCount]);
            // After index 3 is shown, the counter is stored as -1, so the next click increments it
            // to 0. For example, 2 becomes 3, which shows HeadSpr[3] and stores -1; the next click
            // makes it 0 and shows HeadSpr[0].
            if (HeadCount == 3)
            {
                HeadCount = -1;
            }
        }
      else if (a == 1)
        {
            BodyCount++;
            body.SetSprite(BodySpr[BodyCount]);
            if(BodyCount ==3)
            {
                BodyCount = -1;
            }
        }
      else if (a == 2)
        {
            TailCount++;
            Tail.SetSprite(TailSpr[TailCount]);
            if (TailCount == 3)
            {
                TailCount = -1;
            }
        }
        CheckAnimalMatch();
    }
     void CheckAnimalMatch()
    {
        
      if (HeadCount == 0 && BodyCount == 0 && TailCount == 0)
       {
            if (!Tick[0].activeSelf)
            {
                if (StarP != null)
                {
                    StarP.gameObject.SetPosition(Tick[0]);
                    SettingsManager.Instance.RevealSnd();
                    StarP.Play();
                }
             
                Tick[0].SetActive(true);              
                AnimalBtnShuffle();
            }
            
        }
      else if (HeadCount == 1 && BodyCount == 1 && TailCount == 1)
       {
            if (!Tick[1].activeSelf)
            {
                Tick[1].SetActive(true);
                if (StarP != null)
                {
                    StarP.gameObject.SetPosition(Tick[1]);
                    SettingsManager.Instance.RevealSnd();
                    StarP.Play();
                }
                AnimalBtnShuffle();
            }
        }
      else if (HeadCount == 2 && BodyCount == 2 && TailCount == 2)
       {
            if (!Tick[2].activeSelf)
            {
                Tick[2].SetActive(true);
                if (StarP != null)
                {
                    StarP.gameObject.SetPosition(Tick[2]);
                    SettingsManager.Instance.RevealSnd();
                    StarP.Play();
                }
                AnimalBtnShuffle();
            }
        }
      else if (HeadCount == -1 && BodyCount == -1 && TailCount == -1)
        {
            if (!Tick[3].activeSelf)
            {
                Tick[3].SetActive(true);
                if (StarP != null)
                {
                    StarP.gameObject.SetPosition(Tick[3]);
                    SettingsManager.Instance.RevealSnd();
                    StarP.Play();
                }
                AnimalBtnShuffle();
            }
        }
        // The total is recounted from scratch on each check, and a tick that is already active is
        // not awarded again, so repeating a set does not raise the total.
        tickCount = 0;
        for (int i = 0; i < Tick.Length; i++)
        {
            if (Tick[i].activeSelf)
            {
                tickCount++;
            }
        }
       if (tickCount >= 4)
        {
            for (int i = 0; i < btns.Length; i++)
            {
                btns[i].EnableDrag(false);
                // Cancels any AnimalSprShuffle still pending from the last match, so the final
                // animal stays on screen; this call runs once per button.
                CancelInvoke();
            }
            dneBtn.SetActive(true);
            MoreBtn.SetActive(true);
           if(HAd!=null)HAd.SetActive(true);

        }
    }
     void AnimalSprShuffle()
    {
        Head.SetSprite(HeadSpr[Hcountrand]);
        body.SetSprite(BodySpr[Bcountrand]);
        Tail.SetSprite(TailSpr[Tcountrand]);
    }
     void AnimalBtnShuffle()
    {
        // The counters change straight away, but the sprites update a second later.
        Invoke(nameof(AnimalSprShuffle), 1f);
        // Random.Range with int bounds excludes 3, so shuffles give 0 to 2 and never the -1 state.
        // A shuffle may land on a set that is already ticked.
        Hcountrand = Random.Range(0, 3);
        Bcountrand = Random.Range(0, 3);
        Tcountrand = Random.Range(0, 3);
        HeadCount = Hcountrand;
        BodyCount = Bcountrand;
        TailCount = Tcountrand;
        print("HeadCount" + HeadCount);
        print("BodyCount" + BodyCount);
        print("TailCount" + TailCount);
    }
}
