using UnityEngine;
using UnityEngine.UI;

public class PuncherTyre : MonoBehaviour
{
	private void Start()
	{
		this.startTool();
	}

	private void startTool()
	{
		ExtensionMethods.EnableDrag(this.Tyre, true);
		ExtensionMethods.SetPositionAndVisible(this.Arrow, this.Tyre, true);
	}

	public void tyreclk()
	{
		ExtensionMethods.EnableDrag(this.Tyre, false);
		// The tyre is made invisible rather than deactivated, so it stays in the hierarchy while
		// DragObj takes over.
		ExtensionMethods.setAlpha(this.Tyre, 0f);
		this.DragObj.SetActive(true);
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
