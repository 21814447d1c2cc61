using UnityEngine;

public class ModelControl : MonoBehaviour
{
	/// <summary>
	/// Shows the popup until the level's "Fin" key is set, then shows the manager instead. With no
	/// manager, the popup always shows.
	/// </summary>
	private void Start()
	{
		this.GetModelSprites();
		if (this.popup != null)
		{
			if (this.manager != null)
			{
				if (PlayerPrefs.GetInt(this.levelMode + "Fin", 0) == 0)
				{
					this.popup.SetActive(true);
					this.manager.SetActive(false);
				}
				else
				{
					this.popup.SetActive(false);
					this.manager.SetActive(true);
				}
			}
			else
			{
				this.popup.SetActive(true);
			}
		}
	}

	private void Update()
	{
	}

	private void GetModelSprites()
	{
		// Each part takes the sprite index saved for it. When nothing is saved, part i uses index
		// i * panel3PropsCount, e.g. part 2 with a count of 4 uses sprite 8.
		for (int i = 0; i < this.modelParts.Length; i++)
		{
			global::ExtensionMethods.SetSprite(this.modelParts[i], this.modelPropsSpr[PlayerPrefs.GetInt("DecorParts" + this.levelMode + i, i * this.panel3PropsCount)], 100f, true);
		}
	}

	public GameObject popup;

	public GameObject manager;

	public string levelMode;

	public int panel3PropsCount;

	public GameObject[] modelParts;

	public Sprite[] modelPropsSpr;
}
