/*
 * Tracks erase progress on a scratch card and fills Bar. At 80% it hides the card and loader,
 * fires OncompleteDrag and turns itself off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class scratchCardSingle : MonoBehaviour 
{
    public GameObject ScratchCardImg;
    public GameObject Loader;
    public GameObject Bar;
    public ScratchCard Card;
    public EraseProgress Erase;
    public UnityEvent OncompleteDrag;

    void Start () 
    {
        Erase.OnProgress += OnEraseProgress;
        Loader.SetActive(true);
    }

    void OnEraseProgress(float val)
    {
        print(val);
        // The 0.2 offset fills the bar early: progress 0.5 scales it to 0.7, and 0.8 completes.
        Bar.SetScale(val + 0.2f, 1f, 1f);
        if (val + 0.2f >= 1f)
        {
            Loader.SetActive(false);
            ScratchCardImg.SetActive(false);
            OncompleteDrag.Invoke();
            this.gameObject.SetActive(false);
        }
    }
}
