using UnityEngine;
using UnityEngine.Events;

public class PanelSetup : MonoBehaviour
{
	private void Start()
	{
		this.ChangeSpr();
		this.onNameChange();
		ExtensionMethods.Active(this.endObjs, false);
		// Dragging on the panel root stays off. Drag input is gated by isDragStart, which ShowTool
		// sets.
		ExtensionMethods.EnableDrag(base.gameObject, false);
		if (this.defaultStart)
		{
			if (this.isFirstMove)
			{
				// Slides from movePoses[0] to movePoses[1], then calls StartTool by name, so
				// StartTool must keep that name.
				ExtensionMethods.moveTo(base.gameObject, this.movePoses[0], this.movePoses[1], 1f, base.gameObject, "StartTool");
			}
			else
			{
				this.StartTool();
			}
		}
	}

	private void onNameChange()
	{
		for (int i = 0; i < this.dragObjs.Length; i++)
		{
			// Drag objects are renamed to their index, because BeginDrag parses the name back into
			// curId.
			this.dragObjs[i].name = i.ToString();
		}
	}

	private void ChangeSpr()
	{
		if (this.isRuntimeSprChange)
		{
		}
	}

	private void Update()
	{
	}

	public void StartTool()
	{
		if (this.myPopup != null)
		{
			this.myPopup.SetActive(true);
		}
		else
		{
			this.ShowTool();
		}
	}

	private void ShowTool()
	{
		base.gameObject.SetActive(true);
		// The pop-up animation is skipped when the panel already moved in.
		if (this.ispopUp && !this.isFirstMove)
		{
			ExtensionMethods.popUp(base.gameObject, 0f, ExtensionMethods.GetScale(base.gameObject).x, 1f);
		}
		ExtensionMethods.VisibleObj(base.gameObject, true);
		this.isDragStart = true;
		if (this.endObjs.Length > 0 && this.endObjs[0] != null && this.hand != null)
		{
			ExtensionMethods.arrowhandAnim(this.hand, this.dragObjs[0], this.endObjs[0], 1f);
		}
	}

	public void BeginDrag(GameObject obj)
	{
		if (this.isDragStart)
		{
			if (this.hand != null)
			{
				ExtensionMethods.HideHand(this.hand);
			}
			this.curObj = obj;
			// The parsed index must be valid in endObjs and tempArr, and in dragHitObjs, dragSprs
			// and animators when those are non-empty.
			this.curId = int.Parse(obj.name);
			this.Pos = this.curObj.transform.position;
			// An optional separate hit object is used for the distance test. Otherwise the dragged
			// object itself is measured.
			if (this.dragHitObjs.Length > 0)
			{
				if (this.dragHitObjs[this.curId] != null)
				{
					this.curHitObj = this.dragHitObjs[this.curId];
				}
				else
				{
					this.curHitObj = this.curObj;
				}
			}
			else
			{
				this.curHitObj = this.curObj;
			}
			ExtensionMethods.SetRotation(this.curObj, 0f, 0f, this.startRotateZ);
			if (this.dragSprs.Length > 0 && this.dragSprs[this.curId] != null)
			{
				this.mySpr = ExtensionMethods.GetSprite(this.curObj);
				ExtensionMethods.SetSprite(this.curObj, this.dragSprs[this.curId], 100f, true);
			}
			if (this.animators.Length > 0 && this.animators[this.curId] != null)
			{
				ExtensionMethods.EnableAnimation(this.animators[this.curId], true);
			}
			if (this.dragParent != null)
			{
				this.childIndex = this.curObj.transform.GetSiblingIndex();
				this.tempParent = this.curObj.transform.parent;
				this.curObj.transform.SetParent(this.dragParent);
			}
			this.endObjs[this.curId].SetActive(true);
			// The target is shown half-faded while dragging. EndDrag adds the 0.5 back on both
			// paths.
			ExtensionMethods.setAlpha(this.endObjs[this.curId], ExtensionMethods.getAlpha(this.endObjs[this.curId]) - 0.5f);
			this.curObj.transform.SetAsLastSibling();
			// Reparented to outerparent, which puts it above the other items while it is dragged.
			this.curObj.transform.SetParent(this.outerparent.transform);
			this.SetLowAlpha();
		}
	}

	private void SetLowAlpha()
	{
	}

	public void onDrag()
	{
		if (this.isDragStart)
		{
			ExtensionMethods.getMousePosition(this.curObj);
		}
	}

	public void EndDrag()
	{
		if (this.isDragStart)
		{
			this.dist = ExtensionMethods.getDistance(this.curHitObj, this.endObjs[this.curId]);
			// A drop closer than hitValue counts as placed. Otherwise the item goes back and its
			// original sprite returns.
			if (this.dist < this.hitValue)
			{
				this.tempArr[this.curId].SetActive(false);
				this.curObj.SetActive(false);
				this.endObjs[this.curId].SetActive(true);
				ExtensionMethods.setAlpha(this.endObjs[this.curId], ExtensionMethods.getAlpha(this.endObjs[this.curId]) + 0.5f);
				this.CommonStep();
				this.PlayReveal(this.endObjs[this.curId]);
			}
			else
			{
				this.curObj.transform.position = this.Pos;
				if (this.dragSprs.Length > 0 && this.dragSprs[this.curId] != null)
				{
					ExtensionMethods.SetSprite(this.curObj, this.mySpr, 100f, true);
				}
				this.endObjs[this.curId].SetActive(false);
				ExtensionMethods.setAlpha(this.endObjs[this.curId], ExtensionMethods.getAlpha(this.endObjs[this.curId]) + 0.5f);
			}
			if (this.animators.Length > 0 && this.animators[this.curId] != null)
			{
				ExtensionMethods.EnableAnimation(this.animators[this.curId], false);
			}
			// The position is reset on both paths, so a placed item also returns home, but it
			// stays hidden.
			this.curObj.transform.position = this.Pos;
			if (this.dragParent != null)
			{
				this.curObj.transform.SetParent(this.tempParent);
				this.curObj.transform.SetSiblingIndex(this.childIndex);
			}
			ExtensionMethods.SetRotation(this.curObj, 0f, 0f, 0f);
		}
	}

	private void PlayReveal(GameObject obj)
	{
		SettingsManager.Instance.RevealSnd();
		if (this.rewP != null)
		{
			ExtensionMethods.SetPosition(this.rewP.gameObject, obj);
			this.rewP.Play();
		}
	}

	private void CommonStep()
	{
		SettingsManager.Instance.DropSnd();
		this.count++;
		// Completion comes once the count of successful drops reaches endObjs.Length.
		if (this.count >= this.endObjs.Length)
		{
			if (this.isLastHide)
			{
				base.gameObject.SetActive(false);
			}
			if (this.isLastMove)
			{
				// The panel moves back to its start position before OnComplete runs.
				ExtensionMethods.moveTo(base.gameObject, this.movePoses[1], this.movePoses[0], 1f, base.gameObject, "DoInvoke");
			}
			else
			{
				this.DoInvoke();
			}
		}
	}

	private void DoInvoke()
	{
		this.OnComplete.Invoke();
	}

	private void setSounds()
	{
		SettingsManager.Instance.PlayAtOnce(this.soundIndex);
	}

	public void LevelFinished1()
	{
		this.nextBtn.SetActive(true);
		SettingsManager.Instance.LevelFinishSnd();
		if (this.hAd != null)
		{
			this.hAd.SetActive(true);
		}
		this.moreBtn.SetActive(true);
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
