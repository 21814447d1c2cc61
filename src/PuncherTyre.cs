/*
 * Makes the tyre draggable and puts the arrow on it at start; tyreclk then locks and hides the
 * tyre and shows the separate drag object in its place.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuncherTyre : MonoBehaviour
{
	private void Start()
	{
		startTool();
	}

	private void startTool()
	{
		Tyre.EnableDrag(true);
		Arrow.SetPositionAndVisible(Tyre, true);
	}

	public void tyreclk()
	{
		Tyre.EnableDrag(false);
		Tyre.setAlpha(0f);
		DragObj.SetActive(true);
	}

	private void Update()
	{
	}

	public GameObject Arrow;

	public GameObject Hand;

	public GameObject Tyre;

	public GameObject DragObj;

	public Sprite[] tyreSprs;
}
