/*
 * Shows the music panels on a first entry; when FinalMuiscScene is set, it hides them and shows
 * the drop targets and the popup manager instead.
 */
using UnityEngine;

public class musicFinalManager : MonoBehaviour
{
	private void Start()
	{
		if (!CommonManager.FinalMuiscScene)
		{
			musicPanel.Active(true);
		}
		else
		{
			musicPanel.Active(false);
			dragEndObjs.Active(true);
			popupManager.SetActive(true);
		}
	}

	private void Update()
	{
	}

	public GameObject[] musicPanel;

	public GameObject[] dragEndObjs;

	public GameObject popupManager;
}
