/*
 * Shows the cleanup objects until Showpopup sets the shared cleanup flag; after that, the popup
 * and one randomly chosen next button are shown instead.
 */
using UnityEngine;

public class PlayGroungManager : MonoBehaviour
{
    public GameObject[] cleanups;
    public GameObject[] NextBtn;
    public GameObject popups;
    int randVal;

    public int Val;    

    void OnEnable()
    {
        // OnEnable runs before Start, so randVal is ready for the reroll there.
        randVal = Random.Range(0, NextBtn.Length);
    }

    void Start ()
    {
        if (!CommonManager.IsPlayGroundCleanup) 
        {
            cleanups.Active(true);
            popups.SetActive(false);
        } 
        else 
        {
            // Re-rolls so the next button differs from Val when there is more than one button.
            while (Val == randVal && NextBtn.Length > 1) 
            {
                randVal = Random.Range(0, NextBtn.Length);                
            }
            Val = randVal;
            NextBtn[randVal].SetActive(true);
            cleanups.Active(false);
            popups.SetActive(true);
        }
    }

    
    void Update () {
	
	}

    public void Showpopup()
    {
        popups.popUp(0f, 1f, 1f);
        // The flag is static, so it outlives this object and changes what Start shows next time.
        CommonManager.IsPlayGroundCleanup = true;
    }
}
