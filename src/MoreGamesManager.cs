using UnityEngine;

/// <summary>
/// Lives on the scene object "MoreGamesManager", where MoreButtonClick finds it; Show opens the
/// more-games panel.
/// </summary>
public class MoreGamesManager : MonoBehaviour
{
    public GameObject moreGamesPanel;

    public void Show()
    {
        moreGamesPanel.SetActive(true);
    }
}
