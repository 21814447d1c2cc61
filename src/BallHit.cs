/*
 * Lets the player drag a tool to pop balls. BeginDrag stores the object's sprite and position, may
 * swap in DragSprs, and picks ToolHit or the dragged object as the hit point. onDrag then pops
 * every active ball within 0.5 of it, and endDrag restores the object. BeginDrag must run first
 * because it sets curobj.
 */
using UnityEngine;
using UnityEngine.Events;

public class BallHit : MonoBehaviour {
	public GameObject Hand, ToolHit, CurHit, Throat;
	public GameObject[] Balls;
	public ParticleSystem[] ballPart;
	public UnityEvent OnComplete;
	private GameObject curobj;
	public Sprite DragSprs;
	private Sprite tempsprs;
	private Vector3 pos;
	private int popCount;
	void Start() {
		Hand.arrowhandAnim(gameObject, Balls[0], 1);
	}
	void Update() {
	}
	public void BeginDrag(GameObject obj) {
		Hand.HideHand();
		curobj = obj;
		tempsprs = curobj.GetSprite();
		if(DragSprs != null) {
			curobj.SetSprite(DragSprs);
		}
		pos = curobj.transform.position;
		if(ToolHit != null) {
			CurHit = ToolHit;
		} else {
			CurHit = curobj;
		}
	}
	public void onDrag() {
		curobj.getMousePosition();
		for(int i = 0; i < Balls.Length; i++) {
			float d = CurHit.getDistance(Balls[i]);
			// The activeSelf check counts each ball only once; ballPart must line up index by
			// index with Balls.
			if(d < 0.5f && Balls[i].activeSelf) {
				Balls[i].SetActive(false);
				ballPart[i].Play();
				SettingsManager.Instance.RevealSnd();
				popCount++;
				levelcheck();
			}
		}
	}
	public void endDrag() {
		curobj.SetSprite(tempsprs);
		curobj.transform.position = pos;
	}
	public void levelcheck() {
		// Once every ball is popped, the tool and Throat are hidden and OnComplete fires.
		if(popCount >= Balls.Length) {
			curobj.SetActive(false);
			Throat.SetActive(false);
			OnComplete.Invoke();


		}
	}
}
