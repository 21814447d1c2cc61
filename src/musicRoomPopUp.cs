/*
 * Unmasks one menu item for each level reached, pops in the menu panel, and loads the scene named
 * for the chosen item.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class musicRoomPopUp : MonoBehaviour
{
	private void Start()
	{
		// For musicleve 2, masks 0 and 1 are cleared; any other value, including values above 3,
		// clears none.
		if (CommonManager.musicleve == 1)
		{
			maskMenuItems[0].SetActive(false);
		}
		else if (CommonManager.musicleve == 2)
		{
			maskMenuItems[0].SetActive(false);
			maskMenuItems[1].SetActive(false);
		}
		else if (CommonManager.musicleve == 3)
		{
			maskMenuItems[0].SetActive(false);
			maskMenuItems[1].SetActive(false);
			maskMenuItems[2].SetActive(false);
		}
		MenuPanel.SetActive(false);
		InitLevel();
	}

	private void InitLevel()
	{
		MenuPanel.SetActive(true);
		MenuPanel.popUp(0f, 1f, 1f);
	}

	public void SelectPopUP(int a)
	{
		SceneManager.LoadScene(MenuLevels[a]);
	}

	public GameObject MenuPanel;

	public GameObject[] MenuItems;

	public GameObject[] maskMenuItems;

	public int tempCount;

	public string[] MenuLevels;
}
