/*
 * Runs a claw-style pickup. The rod loops between PathArr[0] and PathArr[1]; HitButton pauses it
 * and lowers RodParent straight down to BottomPos. Tween-completion callbacks then chain HitCheck
 * → AnimEnable → AnimEnd. While the rod drops, Update stops it on the first active item within 0.5
 * of curHit and moves that item's sprite onto curobj. AnimEnable lifts a catch to Toppos, or
 * resumes the loop if nothing was caught. AnimEnd counts catches and swaps the click button for
 * Done at the last one.
 */
using UnityEngine;
using UnityEngine.UI;

public class CatInjury : MonoBehaviour {
	public GameObject Rod, Leftpos, Rightpos, BottomPos, curHit, curobj, Hookobj, Toppos, Donebtn, clkbtn, posObj, RodParent;
	public GameObject[] items, PathArr;
	public bool isDragStart, IsButtonClik;
	public Sprite hookSprs, hookSprs0;
	public Text PrintTxt;
	private Vector3 rodpos, pos;
	private float val, rodStartY;
	private Sprite tempsprs;
	public int count;
	void Start() {
		rodStartY = Rod.transform.position.y;
		print("pos----->" + rodStartY);
		RodParent = Rod.transform.parent.gameObject;
		Rod.moveToLoop(PathArr[0], PathArr[1], 3);
	}
	public void HitButton() {
		// IsButtonClik blocks a second drop until the cycle rearms it in AnimEnable.
		if(!IsButtonClik) {
			IsButtonClik = true;
			isDragStart = true;
			iTween.Pause(Rod);
			SettingsManager.Instance.BtnClickSnd();
			rodpos = RodParent.transform.position;
			// BottomPos takes the rod's x so the drop is vertical, and rodpos is saved so HitCheck
			// can return there.
			Vector3 p = BottomPos.transform.position;
			p.x = RodParent.transform.position.x;
			BottomPos.transform.position = p;
			RodParent.moveTo(RodParent, BottomPos, 1, gameObject, "HitCheck");
		}
	}
	void HitCheck() {
		RodParent.moveTo(RodParent, rodpos, 1, gameObject, "AnimEnable");
	}
	void AnimEnable() {
		if(curobj.activeSelf) {
			print("Top");
			Vector3 p = Toppos.transform.position;
			p.x = RodParent.transform.position.x;
			Toppos.transform.position = p;
			RodParent.moveTo(RodParent, Toppos, 1, gameObject, "AnimEnd");
		} else {
			print("Return");
			iTween.Resume(Rod);
			IsButtonClik = false;
		}
	}
	void StartAnim() {
		Rod.transform.position = new Vector3(Rod.transform.position.x, rodStartY, 0);
		IsButtonClik = false;
	}
	void AnimEnd() {
		count++;
		// The catch that brings count up to items.Length takes the else branch instead. For
		// example, with 3 items the first two catches reset the rod, and the third shows Done.
		if(count < items.Length) {
			curobj.SetActive(false);
			Hookobj.SetSprite(hookSprs0);
			if(iTween.Count(RodParent) > 0) {
				iTween.Stop(RodParent);
			}
			RodParent.moveTo(RodParent, rodpos, 1, gameObject, "AnimEnable");
		} else {
			print("else");
			clkbtn.SetActive(false);
			Donebtn.SetActive(true);
		}
	}
	void Update() {
		if(isDragStart) {
			for(int i = 0; i < items.Length; i++) {
				float d = curHit.getDistance(items[i]);
				if(d < 0.5f && items[i].activeSelf) {
					print("hit" + i);
					isDragStart = false;
					// The pickup only happens while RodParent is still tweening. isDragStart is
					// cleared either way, and break stops the check at the first item in range.
					if(iTween.Count(RodParent) > 0) {
						iTween.Stop(RodParent);
						SettingsManager.Instance.DropSnd();
						Hookobj.SetSprite(hookSprs);
						tempsprs = items[i].GetSprite();
						curobj.SetActive(true);
						curobj.SetSprite(tempsprs);
						items[i].SetActive(false);
						// Invoke brings the rod back up early after 0.2 s instead of waiting for
						// the drop tween, which was just stopped.
						Invoke("HitCheck", 0.2f);
					}
					break;
				}
			}
		}
	}
}
