using UnityEngine;

public class Pulsate : MonoBehaviour
{ 
	private void Start()
	{
	}

	private void Update()
	{
		// The CanvasGroup is looked up every frame, so a group added or removed at runtime takes
		// effect.
		this.canvasGrp = base.gameObject.GetComponent<CanvasGroup>();
		if (this.canvasGrp != null && this.canvasGrp.interactable)
		{
			this.isEnabled = true;
		}
		else if (this.canvasGrp != null && !this.canvasGrp.interactable)
		{
			this.isEnabled = false;
		}
		else
		{
			// With no CanvasGroup, the object always pulses.
			this.isEnabled = true;
		}
		if (this.Pulsating && !this.isClicked && this.isEnabled)
		{
			Vector3 vector = Vector3.one;
			// Uses unscaled time, so it keeps pulsing while Time.timeScale is 0. Scale swings ±0.1
			// around startScale with a period of 2π/speed, about 1.57 s at speed 4.
			vector.x = this.startScale.x + Mathf.Cos(Time.unscaledTime * this.speed) * this.pulseScale;
			vector.y = this.startScale.y + Mathf.Cos(Time.unscaledTime * this.speed) * this.pulseScale;
			vector.z = this.startScale.z + Mathf.Cos(Time.unscaledTime * this.speed) * this.pulseScale;
			base.transform.localScale = vector;
		}
	}

	public void StopPulsate()
	{
		this.Pulsating = false;
		// The scale is restored so the object does not stay frozen mid-pulse.
		base.transform.localScale = this.startScale;
	}

	public bool Pulsating = true;

	private bool isClicked;

	private bool isEnabled;

	private float pulseScale = 0.1f;

	public float speed = 4f;

	public Vector3 startScale = Vector3.one;

	private CanvasGroup canvasGrp;
}
