/*
 * Runs one drag-to-shoot archery round. The player either drags the string point (ArrowEndPos)
 * back along its row to bend the bow line, or drags the whole bow sideways. On release the arrow
 * point tweens to ArrowHitpos, and one second later TargetHit maps the impact onto a zoomed board
 * and CheckTarget scores it by distance bands. ResetLevel then puts the arrow back and picks a new
 * target spot. tempPos keeps the arrow's rest position, isDragging decides whether the line has
 * its extra string point, and LifeCount counts misses until the scene reloads.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ArcherManager : MonoBehaviour {
	public LineRenderer BowLineRenderer;
	public GameObject ArcherBoard, mainBE, ArcherZoomBoar, Bow, Arrow, BowAndArrow, NextBtn, bowupPos, BowDownPos,
		ArrowEndpos, ArrowStartpos, ArrowHitpos, LargeBSpos, smallBSpos, AmmoArrow, Arrowpos,
		BullsEyeZoom;
	public GameObject[] BullsEyeSet;
	public GameObject[] lifePoints;
	public bool isDragging, IsBowDrag, IsBowAndArrowdrag, IsArcherBoardHit;
	private int LifeCount = 2;

	private float dist;
	public Text score;
	private int HitCount;
	private int r;
	private Vector3 tempPos;
	void Start() {
		// The rest position is captured before anything moves, so both release and ResetLevel can
		// snap the arrow back to it.
		tempPos = ArrowEndpos.transform.localPosition;
		BowArcher();
		BullsEyeZoom.SetActive(false);
		NextBtn.SetActive(false);
		randomTarget();
	}
	public void BowArcher() {
		BowLineRenderer.SetPosition(0, bowupPos.transform.position);
		// Using positionCount - 1 keeps the bottom tip on the last point whether or not the extra
		// string point has been added.
		BowLineRenderer.SetPosition((BowLineRenderer.positionCount - 1), BowDownPos.transform.position);
		BowLineRenderer.sortingLayerName = "up";
	}
	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			Vector2 tmpTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D tmpTouchHit = Physics2D.Raycast(tmpTouchPosition, Vector2.zero);
			if (tmpTouchHit.collider != null) {
				if (tmpTouchHit.collider.gameObject.name == "ArrowEndPos") {
					isDragging = true;
					// The added point lets updateBowLine bend the line at index 1 while the last
					// index stays on the bottom tip; release removes it again.
					BowLineRenderer.positionCount++;
				}
				if (tmpTouchHit.collider.name == "Bow") {
					IsBowAndArrowdrag = true;
				}
			}
		}

		if (Input.GetMouseButton(0)) {
			if (isDragging) {
				bool isInDragLimit = false;
				Vector2 tmpTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				RaycastHit2D tmpTouchHit = Physics2D.Raycast(tmpTouchPosition, Vector2.zero);
				// The collider is converted to a bool, so the draw only updates while the pointer
				// is over some collider.
				isInDragLimit = tmpTouchHit.collider;
				if (isInDragLimit) {
					updateBowLine();
					// The string point follows the pointer only while it stays right of the bottom
					// tip and within 1.5 units of ArrowStartpos; its y is kept, so it slides
					// horizontally.
					if ((BowDownPos.transform.position.x < ArrowEndpos.transform.position.x) &&
					(Vector3.Distance(ArrowStartpos.transform.position, ArrowEndpos.transform.position) < 1.5f)) {
						Vector3 t = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						t.z = 0;
						t.y = ArrowEndpos.transform.position.y;
						ArrowEndpos.transform.position = t;
					}
				}
			}
			if (IsBowAndArrowdrag) {
				Vector3 t = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				t.y = BowAndArrow.transform.position.y;
				t.z = 0;
				// The bow keeps its height and sits 2.5 units left of the pointer.
				t.x -= 2.5f;
				BowAndArrow.transform.position = t;
				BowArcher();
			}
		}

		if (Input.GetMouseButtonUp(0)) {
			if (isDragging) {
				isDragging = false;
				// The extra point is removed and the ends are re-pinned before the arrow returns
				// to tempPos, which straightens the string before the shot.
				BowLineRenderer.positionCount--;
				BowArcher();
				ArrowEndpos.transform.localPosition = tempPos;
				ReleaseArrow();
			}
			if (IsBowAndArrowdrag) {
				IsBowAndArrowdrag = false;
			}
		}
	}

	void updateBowLine() {
		BowLineRenderer.SetPosition(0, bowupPos.transform.position);
		BowLineRenderer.SetPosition((BowLineRenderer.positionCount - 1), BowDownPos.transform.position);
		BowLineRenderer.SetPosition(1, ArrowEndpos.transform.position);
	}
	void ReleaseArrow() {
		// The collider is disabled so the arrow can't be grabbed again in flight; ResetLevel turns
		// it back on.
		ArrowEndpos.GetComponent<BoxCollider2D>().enabled = false;
		ArrowEndpos.moveTo(ArrowEndpos, ArrowHitpos, 0.2f);
		ArrowEndpos.scaleTo(0.5f, 0.5f, 0.5f, 0.2f);
		// The 1 s delay outlasts the 0.2 s move and scale tweens, so TargetHit reads the arrow
		// where it landed.
		Invoke("TargetHit", 1f);
	}
	void CheckTarget() {
		int n = 0, s = 0;
		// Bands are checked from the inside out; for example dist 1.0 fails < 0.9 but passes <
		// 1.3, giving 25 points and s = 4.
		if (dist < 0.9f) {
			print("bullsEye");
			HitCount = HitCount + 50;
			n = 50; s = 5;
		} else if (dist < 1.3f) {
			print("good One");
			HitCount = HitCount + 25;
			n = 25; s = 4;
		} else if (dist < 1.8f) {
			print("Not bad");
			HitCount = HitCount + 15;
			n = 15; s = 3;
		} else if (dist < 2.2f) {
			print("get some glasses");
			HitCount = HitCount + 10;
			n = 10; s = 2;
		} else if (dist < 2.5f) {
			print("go home ur done");
			HitCount = HitCount + 5;
			n = 5; s = 1;
}else if(dist > 2.5f){
    print("out");
    n=0;
    s=0;
   lifePoints[LifeCount].SetActive(false);
   LifeCount--;
   TopPanelTailor.instance.RemoveLife(1);
 }
 BowAndArrow.SetActive(false);
 NextBtn.SetActive(true);
 // scoreCard shows only the running HitCount; n and s are passed in but not displayed.
 scoreCard(n,s);
}
void scoreCard(int n,int s)
{
print(HitCount);
score.text = HitCount.ToString();
}
void randomTarget()
{
r = UnityEngine.Random.Range(0,1);
Vector3 t = BullsEyeSet[0].transform.position;
// The target's x is random between the two BullsEyeSet markers, while y and z come from
// BullsEyeSet[0].
t.x = UnityEngine.Random.Range(BullsEyeSet[0].transform.position.x,BullsEyeSet[1].transform.position.x);
mainBE.transform.position = t;
}
public void ResetLevel()
{
BowArcher();
ArrowEndpos.transform.localPosition = tempPos;
ArrowEndpos.SetScale(1);
ArrowEndpos.GetComponent<BoxCollider2D>().enabled = true;
BullsEyeZoom.SetActive(false);
BowAndArrow.SetActive(true);
NextBtn.SetActive(false);
randomTarget();
// Starting from LifeCount 2, the count drops below zero on the third miss, and the next reset
// reloads the scene.
if(LifeCount < 0)
{
SceneManager.LoadScene(SceneManager.GetActiveScene().name);
}

}
public void TargetHit()
{
BullsEyeZoom.SetActive(true);
// smallBSpos is moved onto the arrow, and its local offset on the board is then scaled into the
// zoom board's frame.
smallBSpos.transform.position = Arrowpos.transform.position;
float width = ArcherBoard.GetComponent<SpriteRenderer>().bounds.size.x / 2f;
Vector2 A = new Vector2(smallBSpos.transform.localPosition.x, smallBSpos.transform.localPosition.y);
float Bwidth = 423;
float c = (width / 100f);
// c = half board width / 100 * 423; for example, a half width of 2 gives c = 8.46, so a local
// offset of (0.1, -0.05) becomes (0.846, -0.423).
c = (c * Bwidth);
A.x = A.x * c;
A.y = A.y * c;
LargeBSpos.transform.localPosition = A;
// The value from BullsEyeZoom.getDistance for the scaled point becomes dist, which CheckTarget
// bands into a score.
dist = BullsEyeZoom.getDistance(LargeBSpos);
CheckTarget();
}
}
