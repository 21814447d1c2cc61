/*
 * Runs a pie-cutting step in which runObj stands in for whatever is dragged. BeginDragRunObj
 * copies the sprite onto runObj and hides the original, DragRunObj follows the pointer, and an
 * EndDrag method measures the distance to piecesP. A knife drop plays a cut animation and, two
 * seconds later, moves the next piece aside; a bowl drop fades the animation and enables piecesP1;
 * piece drops reveal the pieces one by one. The shared count decides when the done button appears.
 */
using UnityEngine;

public class PieCut : MonoBehaviour
{
	private void Start()
	{
		// Requires an object named SettingPanel that has a SettingsManager in the scene.
		hAd = GameObject.Find("housead300x250");
		if (hAd != null)
		{
			hAd.HAdHideAndSetDefaultPos();
		}
		settingMngr = GameObject.Find("SettingPanel").GetComponent<SettingsManager>();
		// Holds one flag per piece end pose, so a knife drop cannot be counted twice for the same
		// cut.
		isPlaced = new bool[pieceEndPoses.Length];
		ShowKnife();
	}

	private void Update()
	{
	}

	public void ShowKnife()
	{
		knife.popUp(0f, 1f, 1f);
		hand.arrowhandAnim(knife, piecesP, 1f);
	}

	public void BeginDragRunObj(GameObject obj)
	{
		hand.HideHand();
		curObj = obj;
		curSpr = obj.GetSprite();
		// curId is updated only when NameCheck passes; otherwise it keeps its previous value.
		if (curObj.NameCheck())
		{
			curId = int.Parse(obj.name);
		}
		curName = curObj.name;
		if (curName == "Plate")
		{
		}
		else
		{
			runObj.SetSprite(curSpr, 100f, true);
			curObj.setAlpha(0f);
		}
		startPos = obj.transform.position;
		runObj.SetRotation(obj);
		runObj.SetScale(obj);
		runObj.SetActive(true);
	}

	public void DragRunObj()
	{
		runObj.getMousePosition();
	}

	public void EndDragKnife()
	{
		dist = runObj.getDistance(piecesP);
		// A knife hit counts within 4 units of piecesP and starts the animation for cut number
		// count, placed at animKnifePos[count].
		if (dist < 4f && !isPlaced[count])
		{
			isPlaced[count] = true;
			curObj.SetActive(false);
			settingMngr.DropSnd();
			animKnifeP.SetPosition(animKnifePos[count]);
			animKnifeP.transform.SetSiblingIndex(count + 1);
			animKnifeP.SetActive(true);
			animKnife.Play("PieKnifeAnim", true);
			// count advances only in KnifeEndCheck, so a knife drop landing before then finds
			// isPlaced[count] already true and is rejected.
			Invoke("KnifeEndCheck", 2f);
		}
		else
		{
			curObj.SetSprite(curSpr, 100f, true);
		}
		curObj.setAlpha(1f);
		runObj.SetActive(false);
	}

	public void EndDragBowl()
	{
		dist = runObj.getDistance(piecesP);
		if (dist < 4f)
		{
			curObj.SetActive(false);
			settingMngr.DropSnd();
			animKnifeP.SetActive(true);
			animKnife.SetActive(true);
			animKnife.FadeTo(0f, 1f, 3f);
			Invoke("EnablePieces", 3f);
		}
		else
		{
			curObj.SetSprite(curSpr, 100f, true);
		}
		curObj.setAlpha(1f);
		runObj.SetActive(false);
	}

	public void EndDragPiece()
	{
		dist = runObj.getDistance(piecesP);
		// Pieces need a closer drop than the knife or the bowl: 2 units instead of 4.
		if (dist < 2f)
		{
			curObj.SetActive(false);
			settingMngr.DropSnd();
			pieces[count].SetActive(true);
			count++;
			if (count >= pieces.Length)
			{
				doneBtn.SetActive(true);
				settingMngr.LevelFinishSnd();
			}
		}
		else
		{
			curObj.SetSprite(curSpr, 100f, true);
		}
		curObj.setAlpha(1f);
		runObj.SetActive(false);
	}

	private void EnablePieces()
	{
		animKnifeP.SetActive(false);
		piecesP1.EnableDrag(true);
		hand.arrowhandAnim(piecesP1, piecesP, 1f);
	}

	private void KnifeEndCheck()
	{
		animKnifeP.SetActive(false);
		pieces[count].moveTo(pieces[count], pieceEndPoses[count], 0.7f, gameObject, "EnableKnife");
		count++;
		if (count >= pieceEndPoses.Length)
		{
			doneBtn.SetActive(true);
			settingMngr.LevelFinishSnd();
		}
		else
		{
			knife.SetActive(true);
		}
	}

	private void EnableKnife()
	{
		knife.EnableDrag(true);
	}

	private void PlayReveal(GameObject obj)
	{
		settingMngr.RevealSnd();
		rewP.gameObject.SetPosition(obj);
		rewP.Play();
	}

	public void LevelFinished1()
	{
		nextBtn.SetActive(true);
		settingMngr.LevelFinishSnd();
		if (hAd != null)
		{
			hAd.SetActive(true);
		}
		moreBtn.SetActive(true);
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
