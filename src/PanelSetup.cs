/*
 * Runs a drag-and-drop step where each item in dragObjs belongs on the endObjs entry with the same
 * index. Start names the items by index, hides the targets and may slide the panel in first.
 * BeginDrag caches the item's position, sprite and parent and shows its target faintly; EndDrag
 * either commits the drop or puts everything back. When the number of successful drops equals the
 * target count, OnComplete fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class PanelSetup : MonoBehaviour
{
	private void Start()
	{
		ChangeSpr();
		onNameChange();
		endObjs.Active(false);
		gameObject.EnableDrag(false);
		if (defaultStart)
		{
			if (isFirstMove)
			{
				// Slides the panel from movePoses[0] to movePoses[1] over 1 second, then calls
				// StartTool by name on this object.
				gameObject.moveTo(movePoses[0], movePoses[1], 1f, gameObject, "StartTool");
			}
			else
			{
				StartTool();
			}
		}
	}

	private void onNameChange()
	{
		for (int i = 0; i < dragObjs.Length; i++)
		{
			// BeginDrag parses this name back into an index, so these names must stay plain
			// integers that match positions in the parallel arrays.
			dragObjs[i].name = i.ToString();
		}
	}

	private void ChangeSpr()
	{
		if (isRuntimeSprChange)
		{
		}
	}

	private void Update()
	{
	}

	public void StartTool()
	{
		if (myPopup != null)
		{
			myPopup.SetActive(true);
		}
		else
		{
			ShowTool();
		}
	}

	private void ShowTool()
	{
		gameObject.SetActive(true);
		if (ispopUp && !isFirstMove)
		{
			gameObject.popUp(0f, gameObject.GetScale().x, 1f);
		}
		gameObject.VisibleObj(true);
		isDragStart = true;
		if (endObjs.Length > 0 && endObjs[0] != null && hand != null)
		{
			hand.arrowhandAnim(dragObjs[0], endObjs[0], 1f);
		}
	}

	public void BeginDrag(GameObject obj)
	{
		// isDragStart stays false until ShowTool runs, so drags before that are ignored here and
		// in onDrag and EndDrag.
		if (isDragStart)
		{
			if (hand != null)
			{
				hand.HideHand();
			}
			curObj = obj;
			curId = int.Parse(obj.name);
			Pos = curObj.transform.position;
			// If dragHitObjs is empty or has a null entry, the dragged item itself is the object
			// measured in the hit test.
			if (dragHitObjs.Length > 0)
			{
				if (dragHitObjs[curId] != null)
				{
					curHitObj = dragHitObjs[curId];
				}
				else
				{
					curHitObj = curObj;
				}
			}
			else
			{
				curHitObj = curObj;
			}
			curObj.SetRotation(0f, 0f, startRotateZ);
			if (dragSprs.Length > 0 && dragSprs[curId] != null)
			{
				mySpr = curObj.GetSprite();
				curObj.SetSprite(dragSprs[curId], 100f, true);
			}
			if (animators.Length > 0 && animators[curId] != null)
			{
				animators[curId].EnableAnimation(true);
			}
			if (dragParent != null)
			{
				childIndex = curObj.transform.GetSiblingIndex();
				tempParent = curObj.transform.parent;
				curObj.transform.SetParent(dragParent);
			}
			endObjs[curId].SetActive(true);
			// Lowers the target's alpha by 0.5 during the drag; EndDrag adds the 0.5 back on both
			// the hit path and the miss path.
			endObjs[curId].setAlpha(endObjs[curId].getAlpha() - 0.5f);
			curObj.transform.SetAsLastSibling();
			// The item is reparented under outerparent during the drag; EndDrag restores the old
			// parent and sibling index only when dragParent is set.
			curObj.transform.SetParent(outerparent.transform);
			SetLowAlpha();
		}
	}

	private void SetLowAlpha()
	{
	}

	public void onDrag()
	{
		if (isDragStart)
		{
			curObj.getMousePosition();
		}
	}

	public void EndDrag()
	{
		if (isDragStart)
		{
			dist = curHitObj.getDistance(endObjs[curId]);
			// For example, with hitValue 1.5 a drop 1.2 units from the target counts as a hit, but
			// one at exactly 1.5 does not.
			if (dist < hitValue)
			{
				tempArr[curId].SetActive(false);
				curObj.SetActive(false);
				endObjs[curId].SetActive(true);
				endObjs[curId].setAlpha(endObjs[curId].getAlpha() + 0.5f);
				CommonStep();
				PlayReveal(endObjs[curId]);
			}
			else
			{
				curObj.transform.position = Pos;
				if (dragSprs.Length > 0 && dragSprs[curId] != null)
				{
					curObj.SetSprite(mySpr, 100f, true);
				}
				endObjs[curId].SetActive(false);
				endObjs[curId].setAlpha(endObjs[curId].getAlpha() + 0.5f);
			}
			if (animators.Length > 0 && animators[curId] != null)
			{
				animators[curId].EnableAnimation(false);
			}
			// The position is reset on both paths; after a hit the item has already been
			// deactivated.
			curObj.transform.position = Pos;
			if (dragParent != null)
			{
				curObj.transform.SetParent(tempParent);
				curObj.transform.SetSiblingIndex(childIndex);
			}
			curObj.SetRotation(0f, 0f, 0f);
		}
	}

	private void PlayReveal(GameObject obj)
	{
		SettingsManager.Instance.RevealSnd();
		if (rewP != null)
		{
			rewP.gameObject.SetPosition(obj);
			rewP.Play();
		}
	}

	private void CommonStep()
	{
		SettingsManager.Instance.DropSnd();
		count++;
		// Each successful drop counts once, so with three targets the third hit completes the
		// panel.
		if (count >= endObjs.Length)
		{
			if (isLastHide)
			{
				gameObject.SetActive(false);
			}
			if (isLastMove)
			{
				// Slides the panel back from movePoses[1] to movePoses[0], then calls DoInvoke by
				// name.
				gameObject.moveTo(movePoses[1], movePoses[0], 1f, gameObject, "DoInvoke");
			}
			else
			{
				DoInvoke();
			}
		}
	}

	private void DoInvoke()
	{
		OnComplete.Invoke();
	}

	private void setSounds()
	{
		SettingsManager.Instance.PlayAtOnce(soundIndex);
	}

	public void LevelFinished1()
	{
		nextBtn.SetActive(true);
		SettingsManager.Instance.LevelFinishSnd();
		if (hAd != null)
		{
			hAd.SetActive(true);
		}
		moreBtn.SetActive(true);
	}

	public int soundIndex;

	public int dragId;

	private int childIndex;

	public float hitValue;

	public float startRotateZ;

	public bool defaultStart;

	public bool isLastHide;

	public bool isFirstMove;

	public bool isLastMove;

	public bool isRuntimeSprChange;

	public bool ispopUp;

	public GameObject myPopup;

	public GameObject outerparent;

	public ParticleSystem rewP;

	public GameObject arrow;

	public GameObject hand;

	public GameObject nextBtn;

	public GameObject moreBtn;

	public GameObject doneBtn;

	public GameObject hAd;

	public Transform dragParent;

	public Sprite[] dragSprs;

	public GameObject[] dragObjs;

	public GameObject[] dragHitObjs;

	public GameObject[] endObjs;

	public GameObject[] movePoses;

	public GameObject[] animators;

	public GameObject[] tempArr;

	public UnityEvent OnComplete;

	private int curId;

	private int count;

	private float dist;

	private bool isDragStart;

	private Vector3 Pos;

	private Sprite mySpr;

	private Transform tempParent;

	private GameObject curObj;

	private GameObject curHitObj;
}
