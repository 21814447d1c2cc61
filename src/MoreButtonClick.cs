using UnityEngine;
using UnityEngine.EventSystems;

public class MoreButtonClick : EventTrigger
{
    MoreGamesManager moreManager;
    
	void Start()
    {
        if(GameObject.Find("MoreGamesManager")!=null)
        {
            moreManager = GameObject.Find("MoreGamesManager").GetComponent<MoreGamesManager>();
		}
    }
	
    public override void OnPointerClick(PointerEventData data)
	{
        // moreManager stays null when no MoreGamesManager object exists in the scene; the click
        // then opens nothing.
        if (moreManager != null)
            moreManager.Show();
	}
}
