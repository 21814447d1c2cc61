/*
 * Unlocks character buttons at start from the static chartempId. LoadingDressUp shows the chosen
 * character's dress and clears its mask for indices 0 to 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class musicDressPopUp : MonoBehaviour
{
	private void Start()
	{
		print("commonID------------------------>>>>>" + CommonToolMake.chartempId);
		initLevel();
	}

	public void initLevel()
	{
		print(CommonToolMake.chartempId);
		// Only ids 1 to 3 unlock anything. The mask and the button are both indexed by id - 1.
		if (CommonToolMake.chartempId > 0 && CommonToolMake.chartempId < 4)
		{
			CharBtnsMask[CommonToolMake.chartempId - 1].SetActive(false);
			charBtns[CommonToolMake.chartempId - 1].EnableDrag(false);
		}
	}

	public void LoadingDressUp(int a)
	{
		if (a == 0 || a == 1 || a == 2)
		{
			CharBtnsMask[a].SetActive(false);
		}
		// The dress is shown for any index, including indices above 2 that have no mask cleared.
		CharecterDress[a].SetActive(true);
	}

	public GameObject DressPopUp;

	public GameObject[] CharecterDress;

	public GameObject[] charBtns;

	public GameObject[] CharBtnsMask;

	public GameObject[] charecterBehind;

	public string[] LevelName;

	public int count;
}
