/*
 * Steps the drum through Drumsprs one click per sprite, fading waterDrum by 0.25 each click and
 * reopening the drum through ArrowShow until onComplete fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Drumpart3 : MonoBehaviour {

    public GameObject Drum, Arrow, waterDrum;
    public Sprite[] Drumsprs;
    int count=0;
    public UnityEngine.Events.UnityEvent onComplete;
    // Use this for initialization
    void Start() {

    }
    void Update() {
      

    }
    public void ArrowShow()
    {
        Drum.EnableDrag(true);
        Arrow.SetPositionAndVisible(Drum, true);

    }
    public void DrumClick()
    {
        Arrow.SetActive(false);
        Drum.EnableDrag(false);
        waterDrum.setAlpha(waterDrum.getAlpha() - 0.25f);
        Drum.SetSprite(Drumsprs[count]);
        count++;
        // With four sprites the fourth click leaves count at 4, so onComplete fires instead of
        // another ArrowShow.
        if (count < Drumsprs.Length)
            Invoke("ArrowShow", 0.5f);
        else
        {
            onComplete.Invoke();
        }

    }
    
}
