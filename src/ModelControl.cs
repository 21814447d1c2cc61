/*
 * Restores saved sprite choices on each model part at start, then shows the popup or the manager
 * depending on whether the finish flag saved under levelMode is set.
 */
using UnityEngine;

public class ModelControl : MonoBehaviour
{
	private void Start()
	{
		GetModelSprites();
		if (popup != null)
		{
			if (manager != null)
			{
				if (PlayerPrefs.GetInt(levelMode + "Fin", 0) == 0)
				{
					popup.SetActive(true);
					manager.SetActive(false);
				}
				else
				{
					popup.SetActive(false);
					manager.SetActive(true);
				}
			}
			else
			{
				popup.SetActive(true);
			}
		}
	}

	private void Update()
	{
	}

	private void GetModelSprites()
	{
		for (int i = 0; i < modelParts.Length; i++)
		{
			// With no saved choice, part i defaults to sprite i * panel3PropsCount; for example,
			// part 2 with a count of 4 uses sprite 8.
			modelParts[i].SetSprite(modelPropsSpr[PlayerPrefs.GetInt("DecorParts" + levelMode + i, i * panel3PropsCount)], 100f, true);
		}
	}

	public GameObject popup;

	public GameObject manager;

	public string levelMode;

	public int panel3PropsCount;

	public GameObject[] modelParts;

	public Sprite[] modelPropsSpr;
}
