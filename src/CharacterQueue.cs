/*
 * Runs a canteen queue of up to MaxCustomer customers in two slots. InitLevel shuffles sprite
 * indices and schedules ShowNextCustomers. That method brings a customer into a free slot while
 * fewer than MaxCharacterOnScene are present, and CustomerEntry then shows a two-item order via
 * ShowPopup. CheckOrder marks matched items as served; when both items are served the customer
 * leaves through CustomerExit, which schedules the next customer or fires OnFinished. Slot,
 * sprite, order and tick data are mirrored into CommonManager statics, so Start can rebuild a
 * queue that is in progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CharacterQueue : MonoBehaviour {
	public static CharacterQueue instance;
	public GameObject[] Characters, CharacterInPos, CharacterOutPos;
	public GameObject[] Popups, PopupImgs1, PopupImsg2, PopupTick1, PopupTick2, TableItems;
	public GameObject mixerArrow, noodlesArrow, doneBtn, MoreBtn, Hand, Plate, hAD;
	public Sprite[] CharacterSpr, PopupItemsSpr;
	public FruitDragCanteen FruitDCanteen;
	public bool DefaultStart = true, Tutorial;
	/// <summary>
	/// Indexed by R2, it records which items have already shown the hand hint.
	/// </summary>
	public bool[] TutorilaMode = new bool[13];
	public Text CustomerCheckTxt;
	[Header("Play Info")]
	public int[] Order1;
	public int[] Order2;
	private int charCount;
	private int CustCount;
	private int CurCustomer;
	private int MaxOrder = 2;
	private int MaxCustomer = 10;
	private int MaxCharacterOnScene = 2;
	/// <summary>
	/// ChooseRandCustomer walks these four sprite indices and regenerates them when all are used.
	/// </summary>
	private int[] charList = new int[4];
	public bool[] CharacterOnScreen = new bool[2];
	public bool IsFreezePopUp;
	public bool[] IsPopupTick1 = new bool[2];
	public bool[] IsPopupTick2 = new bool[2];
	[Header("On Finished Call")]
	public UnityEvent OnFinished;
	void Start() {
		CustomerCheckTxt.text = CurCustomer + "/" + MaxCustomer;
		if(DefaultStart) {
			InitLevel();
		}
		if(CommonManager.charOnScreen[0] || CommonManager.charOnScreen[1]) {
			print(CommonManager.charOnScreen[0]);
			print(CommonManager.charOnScreen[1]);
			print("1--------------->>>>" + CommonManager.CharQId[0]);
			print("2--------------->>>>" + CommonManager.CharQId[1]);
			print("Char1Spr--------------->>>>" + CommonManager.charSprID[0]);
			print("Char2Spr--------------->>>>" + CommonManager.charSprID[1]);
			print("order1[0]---------->>=" + CommonManager.Order10);
			print("order1[1]---------->>=" + CommonManager.Order11);
			print("order2[0]---------->>=" + CommonManager.Order20);
			print("order2[1]---------->>=" + CommonManager.Order21);
			FruitDCanteen.noodleBtn.EnableDrag(true);
			FruitDCanteen.MixerBtn.EnableDrag(true);
			Order1[0] = CommonManager.Order10;
			Order1[1] = CommonManager.Order11;
			PopupImgs1[0].SetSprite(PopupItemsSpr[CommonManager.charPopUpSprID0[0]]);
			PopupImgs1[1].SetSprite(PopupItemsSpr[CommonManager.charPopUpSprID0[1]]);
			Order2[0] = CommonManager.Order20;
			Order2[1] = CommonManager.Order21;
			PopupImsg2[0].SetSprite(PopupItemsSpr[CommonManager.charPopUpSprID1[0]]);
			PopupImsg2[1].SetSprite(PopupItemsSpr[CommonManager.charPopUpSprID1[1]]);
			for(int i = 0; i < PopupTick1.Length; i++) {
				// A 55 is written by CheckOrder for a served item; restoring it re-ticks the item
				// and sets its order to 99, so it counts as served and can't match again.
				if(CommonManager.popup1Tick[i] == 55) {
					print("tick1---->" + CommonManager.popup1Tick[i]);
					PopupTick1[i].SetActive(true);
					Order1[i] = 99;
				}
			}
			for(int i = 0; i < PopupTick2.Length; i++) {
				if(CommonManager.popup2Tick[i] == 55) {
					print("tick2---->" + CommonManager.popup2Tick[i]);
					PopupTick2[i].SetActive(true);
					Order2[i] = 99;
				}
			}
			// Frozen popups keep ShowPopup from overwriting the restored orders until a customer
			// enters a free slot or leaves.
			IsFreezePopUp = true;
			preSetCharecter();
		}
	}
	void preSetCharecter() {
		int c1 = CommonManager.CharQId[0];
		int c2 = CommonManager.CharQId[1];
		// CustomerEntry stores each slot's own index in CharQId, so c1 and c2 are slot numbers.
		CharacterOnScreen[c1] = CommonManager.charOnScreen[c1];
		CharacterOnScreen[c2] = CommonManager.charOnScreen[c2];
		Characters[c1].SetActive(true);
		Characters[c1].SetPosition(CharacterInPos[c1]);
		Characters[c2].SetActive(true);
		Characters[c2].SetPosition(CharacterInPos[c2]);
		Characters[c1].transform.GetChild(0).gameObject.SetSprite(CharacterSpr[CommonManager.charSprID[0]]);
		Characters[c2].transform.GetChild(0).gameObject.SetSprite(CharacterSpr[CommonManager.charSprID[1]]);
		Popups[CommonManager.charPopUpID[0]].SetActive(true);
		Popups[CommonManager.charPopUpID[1]].SetActive(true);
	}
	public void InitLevel() {
		Order1 = new int[MaxOrder];
		Order2 = new int[MaxOrder];
		charList.GenerateRandArray(CharacterSpr.Length);
		Invoke("ShowNextCustomers", Random.Range(1f, 1.5f));
	}
	void ShowNextCustomers() {
		// CurCustomer counts served customers and CustCount counts entries; a new customer enters
		// only while both are below MaxCustomer.
		if(CurCustomer < MaxCustomer && CustCount < MaxCustomer) {
			int tChar = 0;
			for(int i = 0; i < CharacterOnScreen.Length; i++) {
				if(CharacterOnScreen[i]) {
					tChar++;
					print("tChar----------------->>>" + tChar);
				}
			}
			// The method reschedules itself until both slots are full, and then stops;
			// CustomerExit schedules it again.
			if(tChar < MaxCharacterOnScene) {
				CustomerEntry(ChooseRandCustomer());
				CustCount++;
				charCount++;
				Invoke("ShowNextCustomers", UnityEngine.Random.Range(5f, 1.5f));
			} else {
				CancelInvoke("ShowNextCustomers");
				print(charCount);
				print(MaxCustomer);
			}
		} else {
			int tChar = 0;
			for(int i = 0; i < CharacterOnScreen.Length; i++) {
				if(CharacterOnScreen[i]) {
					tChar++;
				}
			}
			// The queue finishes here only once no slot is occupied and OnFinished has persistent
			// listeners.
			if(tChar == 0 && OnFinished.GetPersistentEventCount() > 0) {
				OnFinished.Invoke();

				if(hAD != null) {
					hAD.SetActive(true);
				}
				doneBtn.SetActive(true);
				MoreBtn.SetActive(true);
			}
		}
	}
	void CustomerEntry(int n) {
		int rand = Random.Range(0, Characters.Length);
		// It retries random slots until one is free, which terminates because the caller only runs
		// it with a slot open.
		while(CharacterOnScreen[rand]) {
			rand = Random.Range(0, Characters.Length);
		}
		Characters[rand].transform.GetChild(0).gameObject.SetSprite(CharacterSpr[n]);
		Characters[rand].moveTo(CharacterOutPos[rand], CharacterInPos[rand], 2);
		CharacterOnScreen[rand] = true;
		CommonManager.charOnScreen[rand] = true;
		CommonManager.CharQId[rand] = rand;
		CommonManager.charSprID[rand] = n;
		// A new customer takes a free slot, so no restored order is there to keep.
		IsFreezePopUp = false;
		StartCoroutine(ShowPopup(2f, rand));
	}
	void CustomerExit(int n) {
		if(n == 0) {
			Order1[0] = 0;
			Order1[1] = 0;
			for(int i = 0; i < PopupTick1.Length; i++) {
				PopupTick1[i].SetActive(false);
				CommonManager.popup1Tick[i] = 0;
			}
		} else {
			Order2[0] = 0;
			Order2[1] = 0;
			for(int i = 0; i < PopupTick2.Length; i++) {
				PopupTick2[i].SetActive(false);
				CommonManager.popup2Tick[i] = 0;
			}
		}
		print("a------------------->" + n);
		CustomerCheckTxt.text = CurCustomer + "/" + MaxCustomer;
		// The counter text is set here, after CheckOrder has already raised CurCustomer for this
		// customer.
		Characters[n].moveTo(CharacterInPos[n], CharacterOutPos[n], 2);
		IsFreezePopUp = false;
		// When the last customer is served, the finish UI is shown instead of another customer
		// being scheduled.
		if(CurCustomer >= MaxCustomer) {
			OnFinished.Invoke();
			if(hAD != null) {
				hAD.SetActive(true);
			}
			doneBtn.SetActive(true);
			MoreBtn.SetActive(true);
		} else {
			Popups[n].popUp(1, 0, 1f);
			Invoke("ShowNextCustomers", UnityEngine.Random.Range(2f, 2.5f));
		}
	}
	int ChooseRandCustomer() {
		// For example, after four customers charCount equals 4, so the list is regenerated and
		// reading restarts at index 0.
		if(charCount == charList.Length) {
			charCount = 0;
			charList.GenerateRandArray(CharacterSpr.Length);
		}
		return charList[charCount];
	}

	IEnumerator ShowPopup(float delay, int n) {
		if(!IsFreezePopUp) {
			yield return new WaitForSeconds(delay);
			// R1 stays 0, so the first item is always PopupItemsSpr[0]. R2 is an int from 4 to 12
			// outside the tutorial, or from 1 to PopupItemsSpr.Length - 1 in it.
			int R1 = 0, R2 = 0;
			if(!Tutorial) {
				R2 = UnityEngine.Random.Range(4, 13);
			} else {
				R2 = UnityEngine.Random.Range(1, PopupItemsSpr.Length);
			}
			Popups[n].popUp(0, 1, 0.75f);
			FruitDCanteen.MixerBtn.EnableDrag(true);
			FruitDCanteen.noodleBtn.EnableDrag(true);
			// R2 values 1–3 point at the noodles button and 13–21 at the mixer. Any other value
			// shows the hand moving from TableItems[R2] to Plate, once per item.
			if(R2 == 1 || R2 == 2 || R2 == 3) {
				noodlesArrow.SetActive(true);
			} else if(R2 == 13 || R2 == 14 || R2 == 15 || R2 == 16 || R2 == 17 || R2 == 18 || R2 == 19 || R2 == 20 || R2 == 21) {
				mixerArrow.SetActive(true);
			} else {
				print("gjslfgjlkjfglkfjgldkfgdfhg---->" + R2);
				if(!TutorilaMode[R2]) {
					TutorilaMode[R2] = true;
					Hand.arrowhandAnim(TableItems[R2], Plate);
				}
			}
			// These values go to CommonManager so Start can rebuild the popup images and orders.
			CommonManager.charPopUpID[n] = n;
			if(n == 0) {
				PopupImgs1[0].SetSprite(PopupItemsSpr[R1]);
				PopupImgs1[1].SetSprite(PopupItemsSpr[R2]);
				Order1[0] = R1;
				Order1[1] = R2;
				CommonManager.charPopUpSprID0[0] = R1;
				CommonManager.charPopUpSprID0[1] = R2;
				CommonManager.Order10 = R1;
				CommonManager.Order11 = R2;
			} else {
				PopupImsg2[0].SetSprite(PopupItemsSpr[R1]);
				PopupImsg2[1].SetSprite(PopupItemsSpr[R2]);
				Order2[0] = R1;
				Order2[1] = R2;
				CommonManager.Order20 = R1;
				CommonManager.Order21 = R2;
				CommonManager.charPopUpSprID1[0] = R1;
				CommonManager.charPopUpSprID1[1] = R2;
			}
		}
	}
	void ckeckTick(int a) {
		if(PopupTick1[0].activeSelf && PopupTick1[1].activeSelf) {
			CharacterOnScreen[0] = false;
			CommonManager.charOnScreen[0] = false;
			CustomerExit(a);
		}
		if(PopupTick2[0].activeSelf && PopupTick2[1].activeSelf) {
			CharacterOnScreen[1] = false;
			CommonManager.charOnScreen[1] = false;
			CustomerExit(a);
		}
	}

	public bool CheckOrder(int CharacterID, int OrderID) {
		bool orderMatched = false;
		if(CharacterID == 0) {
			for(int i = 0; i < Order1.Length; i++) {
				// Only the first matching entry is consumed; an OrderID that matches nothing
				// changes nothing and returns false.
				if(Order1[i] == OrderID) {
					Order1[i] = 99;
					PopupTick1[i].SetActive(true);
					IsPopupTick1[i] = true;
					if(PopupTick1[i].activeSelf) {
						// The 55 saves the tick so Start can restore it.
						CommonManager.popup1Tick[i] = 55;
					}
					print("i------------------------>" + i);
					orderMatched = true;
					break;
				} else {
					print("gotHim");
				}
			}
			int servedCount = 0;
			for(int i = 0; i < Order1.Length; i++) {
				if(Order1[i] == 99) {
					servedCount++;
				}
			}
			print("a------------------->" + servedCount);
			// Example: orders {0, 7}. Serving 7 gives {0, 99}, a count of 1; serving 0 gives {99,
			// 99}, which raises CurCustomer and sends the customer out.
			if(servedCount >= MaxOrder) {
				CurCustomer++;
				if(PopupTick1[0].activeSelf && PopupTick1[1].activeSelf) {
					CharacterOnScreen[0] = false;
					CommonManager.charOnScreen[0] = false;
					// CharacterID decides which order array and ticks CustomerExit clears and
					// which character walks out.
					CustomerExit(CharacterID);
				}
			}
			print("a------------------->" + servedCount);
		} else {
			for(int i = 0; i < Order2.Length; i++) {
				if(Order2[i] == OrderID) {
					Order2[i] = 99;
					PopupTick2[i].SetActive(true);
					if(PopupTick2[i].activeSelf) {
						CommonManager.popup2Tick[i] = 55;
					}
					orderMatched = true;
					break;
				}
			}
			int servedCount = 0;
			for(int i = 0; i < Order2.Length; i++) {
				if(Order2[i] == 99) {
					servedCount++;
				}
			}
			if(servedCount >= MaxOrder) {
				CurCustomer++;
				if(PopupTick2[0].activeSelf && PopupTick2[1].activeSelf) {
					CharacterOnScreen[1] = false;
					CommonManager.charOnScreen[1] = false;
					CustomerExit(CharacterID);
				}
			}
		}
		if(orderMatched) {
			return true;
		}
		return false;
	}
}
