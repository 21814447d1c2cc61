using UnityEngine;
using UnityEngine.SceneManagement;

public class musicRoomPopUp : MonoBehaviour
{
	private void Start()
	{
		// Level n unmasks the first n menu items, up to 3. Any other value leaves every mask in
		// place.
		if (CommonManager.musicleve == 1)
		{
			this.maskMenuItems[0].SetActive(false);
		}
		else if (CommonManager.musicleve == 2)
		{
			this.maskMenuItems[0].SetActive(false);
			this.maskMenuItems[1].SetActive(false);
		}
		else if (CommonManager.musicleve == 3)
		{
			this.maskMenuItems[0].SetActive(false);
			this.maskMenuItems[1].SetActive(false);
			this.maskMenuItems[2].SetActive(false);
		}
		// The panel is hidden first so that InitLevel can reactivate it and pop it up from scale
		// 0.
		this.MenuPanel.SetActive(false);
		this.InitLevel();
	}

	private void InitLevel()
	{
		this.MenuPanel.SetActive(true);
		global::ExtensionMethods.popUp(this.MenuPanel, 0f, 1f, 1f);
	}

	public void SelectPopUP(int a)
	{
		SceneManager.LoadScene(this.MenuLevels[a]);
	}

	public GameObject MenuPanel;

	public GameObject[] MenuItems;

	public GameObject[] maskMenuItems;

	public int tempCount;

	public string[] MenuLevels;
}
