using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadSceneControl : MonoBehaviour 
{
    public float delayTime = 0;

    // Use this for initialization
    void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    /// <summary>
    /// The object is made transparent at once and kept active, because the coroutine started on it
    /// needs it active to run.
    /// </summary>
    public void LoadSceneWithAds(string str)
    {
        this.gameObject.setAlpha(0);
        StartCoroutine(GotoSceneWithAds(str));
    }

    IEnumerator GotoScene(string str)
    {
        yield return new WaitForSeconds(delayTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene(str);
    }
    IEnumerator GotoSceneWithAds(string str)
    {
        yield return new WaitForSeconds(delayTime);
        // The ad helper is expected on the main camera; it loads the scene behind its loading screen and ad.
        Camera.main.GetComponent < WelbeVel.HouseAds.Api.SwitchScene >().LoadLevelWithLoadingScreenAndAd(str);
        this.gameObject.setAlpha(1);
        this.gameObject.SetActive(false);
    }
}
