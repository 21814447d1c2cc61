// Replacement for the scratch-card asset (ScratchCard, EraseProgress), written from how the scripts call it.
using UnityEngine;

/// <summary>
/// A card over the object's area (its position and world scale, in world units), kept as a grid of
/// cells. While the pointer is pressed and CommonManager.IsErase is set, the cells under the brush
/// are erased along the pointer's path.
/// </summary>
public class ScratchCard : MonoBehaviour
{
	const int Cells = 40;
	const float BrushRadius = 0.5f;

	readonly bool[] erased = new bool[Cells * Cells];
	int erasedCount;
	Vector2 lastPoint;
	bool stroking;

	internal float Progress { get { return (float)erasedCount / erased.Length; } }

	void Update()
	{
		if (!Input.GetMouseButton(0) || !CommonManager.IsErase)
		{
			stroking = false;
			return;
		}
		Vector2 point = Camera.main != null ? (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) : (Vector2)Input.mousePosition;
		Vector2 from = stroking ? lastPoint : point;
		int steps = Mathf.Max(1, Mathf.CeilToInt(Vector2.Distance(from, point) / (BrushRadius / 2)));
		for (int s = 1; s <= steps; s++)
			EraseAt(Vector2.Lerp(from, point, (float)s / steps));
		lastPoint = point;
		stroking = true;
	}

	void EraseAt(Vector2 point)
	{
		Vector3 size = transform.lossyScale;
		Vector2 min = (Vector2)transform.position - new Vector2(Mathf.Abs(size.x), Mathf.Abs(size.y)) / 2;
		float cellW = Mathf.Abs(size.x) / Cells, cellH = Mathf.Abs(size.y) / Cells;
		for (int y = 0; y < Cells; y++)
			for (int x = 0; x < Cells; x++)
			{
				Vector2 centre = min + new Vector2((x + 0.5f) * cellW, (y + 0.5f) * cellH);
				if (!erased[y * Cells + x] && Vector2.Distance(centre, point) <= BrushRadius)
				{
					erased[y * Cells + x] = true;
					erasedCount++;
				}
			}
	}
}

/// <summary>Reports the erased fraction of its card, 0 to 1, and raises OnProgress when it changes.</summary>
public class EraseProgress : MonoBehaviour
{
	public delegate void ProgressHandler(float progress);
	public event ProgressHandler OnProgress;

	public ScratchCard Card;
	float reported;

	public float GetProgress()
	{
		return Card != null ? Card.Progress : 0f;
	}

	void LateUpdate()
	{
		float progress = GetProgress();
		if (progress != reported)
		{
			reported = progress;
			if (OnProgress != null)
				OnProgress(progress);
		}
	}
}
