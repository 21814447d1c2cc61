/*
 * Scales the object with a cosine wave around startScale while Pulsating is set, and pauses
 * whenever a CanvasGroup on the object is not interactable.
 */
using UnityEngine;

public class Pulsate : MonoBehaviour
{ 
	private void Start()
	{
	}

	private void Update()
	{
		canvasGrp = gameObject.GetComponent<CanvasGroup>();
		if (canvasGrp != null && canvasGrp.interactable)
		{
			isEnabled = true;
		}
		else if (canvasGrp != null && !canvasGrp.interactable)
		{
			isEnabled = false;
		}
		else
		{
			isEnabled = true;
		}
		if (Pulsating && !isClicked && isEnabled)
		{
			Vector3 scale = Vector3.one;
			// Uses unscaled time, so the pulse continues while timeScale is 0; with pulseScale
			// 0.1, each axis swings between start - 0.1 and start + 0.1.
			scale.x = startScale.x + Mathf.Cos(Time.unscaledTime * speed) * pulseScale;
			scale.y = startScale.y + Mathf.Cos(Time.unscaledTime * speed) * pulseScale;
			scale.z = startScale.z + Mathf.Cos(Time.unscaledTime * speed) * pulseScale;
			transform.localScale = scale;
		}
	}

	public void StopPulsate()
	{
		Pulsating = false;
		transform.localScale = startScale;
	}

	public bool Pulsating = true;

	private bool isClicked;

	private bool isEnabled;

	private float pulseScale = 0.1f;

	public float speed = 4f;

	public Vector3 startScale = Vector3.one;

	private CanvasGroup canvasGrp;
}
