using UnityEngine;

public class PieCut : MonoBehaviour
{
	private void Start()
	{
		this.hAd = GameObject.Find("housead300x250");
		if (this.hAd != null)
		{
			ExtensionMethods.HAdHideAndSetDefaultPos(this.hAd);
		}
		this.settingMngr = GameObject.Find("SettingPanel").GetComponent<SettingsManager>();
		// There is one placed flag per cut, indexed by count.
		this.isPlaced = new bool[this.pieceEndPoses.Length];
		this.ShowKnife();
	}

	private void Update()
	{
	}

	public void ShowKnife()
	{
		ExtensionMethods.popUp(this.knife, 0f, 1f, 1f);
		ExtensionMethods.arrowhandAnim(this.hand, this.knife, this.piecesP, 1f);
	}

	public void BeginDragRunObj(GameObject obj)
	{
		ExtensionMethods.HideHand(this.hand);
		this.curObj = obj;
		this.curSpr = ExtensionMethods.GetSprite(obj);
		// curId is updated only when the name passes NameCheck, so otherwise it keeps the previous
		// value.
		if (ExtensionMethods.NameCheck(this.curObj))
		{
			this.curId = int.Parse(obj.name);
		}
		this.curName = this.curObj.name;
		// A plate keeps its own sprite and alpha. Any other object is hidden and mirrored by
		// runObj while it is dragged.
		if (this.curName == "Plate")
		{
		}
		else
		{
			ExtensionMethods.SetSprite(this.runObj, this.curSpr, 100f, true);
			ExtensionMethods.setAlpha(this.curObj, 0f);
		}
		this.startPos = obj.transform.position;
		ExtensionMethods.SetRotation(this.runObj, obj);
		ExtensionMethods.SetScale(this.runObj, obj);
		this.runObj.SetActive(true);
	}

	public void DragRunObj()
	{
		ExtensionMethods.getMousePosition(this.runObj);
	}

	public void EndDragKnife()
	{
		this.dist = ExtensionMethods.getDistance(this.runObj, this.piecesP);
		// The knife must land within 4 units of the pie, and the current cut must not already be
		// done.
		if (this.dist < 4f && !this.isPlaced[this.count])
		{
			this.isPlaced[this.count] = true;
			this.curObj.SetActive(false);
			this.settingMngr.DropSnd();
			ExtensionMethods.SetPosition(this.animKnifeP, this.animKnifePos[this.count]);
			// The sibling index is count + 1, which layers the knife animation according to how
			// many cuts are done.
			this.animKnifeP.transform.SetSiblingIndex(this.count + 1);
			this.animKnifeP.SetActive(true);
			ExtensionMethods.Play(this.animKnife, "PieKnifeAnim", true);
			// After 2 s the cut animation is treated as finished and the piece is moved out.
			base.Invoke("KnifeEndCheck", 2f);
		}
		else
		{
			ExtensionMethods.SetSprite(this.curObj, this.curSpr, 100f, true);
		}
		ExtensionMethods.setAlpha(this.curObj, 1f);
		this.runObj.SetActive(false);
	}

	public void EndDragBowl()
	{
		this.dist = ExtensionMethods.getDistance(this.runObj, this.piecesP);
		if (this.dist < 4f)
		{
			this.curObj.SetActive(false);
			this.settingMngr.DropSnd();
			this.animKnifeP.SetActive(true);
			this.animKnife.SetActive(true);
			ExtensionMethods.FadeTo(this.animKnife, 0f, 1f, 3f);
			base.Invoke("EnablePieces", 3f);
		}
		else
		{
			ExtensionMethods.SetSprite(this.curObj, this.curSpr, 100f, true);
		}
		ExtensionMethods.setAlpha(this.curObj, 1f);
		this.runObj.SetActive(false);
	}

	public void EndDragPiece()
	{
		this.dist = ExtensionMethods.getDistance(this.runObj, this.piecesP);
		// Pieces need a closer drop than the knife or bowl, within 2 units instead of 4.
		if (this.dist < 2f)
		{
			this.curObj.SetActive(false);
			this.settingMngr.DropSnd();
			// Pieces are revealed in array order, one per successful drop.
			this.pieces[this.count].SetActive(true);
			this.count++;
			if (this.count >= this.pieces.Length)
			{
				this.doneBtn.SetActive(true);
				this.settingMngr.LevelFinishSnd();
			}
		}
		else
		{
			ExtensionMethods.SetSprite(this.curObj, this.curSpr, 100f, true);
		}
		ExtensionMethods.setAlpha(this.curObj, 1f);
		this.runObj.SetActive(false);
	}

	private void EnablePieces()
	{
		this.animKnifeP.SetActive(false);
		ExtensionMethods.EnableDrag(this.piecesP1, true);
		ExtensionMethods.arrowhandAnim(this.hand, this.piecesP1, this.piecesP, 1f);
	}

	private void KnifeEndCheck()
	{
		this.animKnifeP.SetActive(false);
		// The piece moves before count is incremented, so it uses the current cut index.
		// EnableKnife is called by name when the move ends.
		ExtensionMethods.moveTo(this.pieces[this.count], this.pieces[this.count], this.pieceEndPoses[this.count], 0.7f, base.gameObject, "EnableKnife");
		this.count++;
		if (this.count >= this.pieceEndPoses.Length)
		{
			this.doneBtn.SetActive(true);
			this.settingMngr.LevelFinishSnd();
		}
		else
		{
			this.knife.SetActive(true);
		}
	}

	private void EnableKnife()
	{
		ExtensionMethods.EnableDrag(this.knife, true);
	}

	private void PlayReveal(GameObject obj)
	{
		this.settingMngr.RevealSnd();
		ExtensionMethods.SetPosition(this.rewP.gameObject, obj);
		this.rewP.Play();
	}

	public void LevelFinished1()
	{
		this.nextBtn.SetActive(true);
		this.settingMngr.LevelFinishSnd();
		if (this.hAd != null)
		{
			this.hAd.SetActive(true);
		}
		this.moreBtn.SetActive(true);
	}

	public GameObject arrow;

	public GameObject hand;

	public GameObject nextBtn;

	public GameObject doneBtn;

	public GameObject moreBtn;

	public GameObject hAd;

	public GameObject runObj;

	public GameObject knife;

	public GameObject animKnifeP;

	public GameObject animKnife;

	public GameObject piecesP;

	public GameObject piecesP1;

	public ParticleSystem rewP;

	public GameObject[] pieces;

	public GameObject[] animKnifePos;

	public GameObject[] pieceEndPoses;

	private int curId;

	private int count;

	private float dist;

	private float posY;

	private bool isStoveOn;

	private bool[] isPlaced;

	private string curName;

	private Vector3 startPos;

	private Sprite curSpr;

	private GameObject curObj;

	private SettingsManager settingMngr;
}
