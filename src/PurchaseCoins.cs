/*
 * Connects store buttons to a Purchaser component on the same object and applies the results.
 * Consumable purchases add coins to the CoinsCount pref and play a coin burst; non-consumable
 * purchases set flags and hide buttons. Start sets the static Instance so that other code can
 * report results back, then refreshes the buttons from saved flags. The no-ads flag is
 * time-limited: dayCheck stores the purchase time, and seven days later it deletes GAME_NOADS and
 * shows the button again.
 */
using System;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseCoins : MonoBehaviour
{
	private void Start()
	{
		print("n length--jjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjjj-->" + buyBtns.Length);
		PurchaseCoins.Instance = this;
		this.purchase = base.gameObject.GetComponent<Purchaser>();
		this.dayCheck();
		print("player pref yt------------------------------------------------------------------- :" + PlayerPrefs.GetInt("GAME_NOADS_FOREVER", 0));
		this.Updatebtns();
	}

	public void Updatebtns()
	{
		if (PlayerPrefs.GetInt("GAME_UNLOCK", 0) == 1)
		{
			this.unlockall_btn.SetActive(false);
		}
		if (PlayerPrefs.GetInt("GAME_NOADS", 0) == 1)
		{
			this.removeAdsBtn.SetActive(false);
		}
		if (PlayerPrefs.GetInt("GAME_NOADS_FOREVER", 0) == 1)
		{
			this.removeAdsBtn.SetActive(false);
			this.removeAdsForeverBtn.SetActive(false);
			// The forever purchase also sets the regular no-ads flag.
			PlayerPrefs.SetInt("GAME_NOADS", 1);
		}
	}

	private void Awake()
	{
		print("----------------------------------------------Cal Awake-------------------------------------------------");
	}

	public void buyCoins(int a)
	{
		// Only these five amounts start a purchase; any other value is ignored.
		if (a == 100)
		{
			this.purchase.Buy100Coins();
		}
		else if (a == 220)
		{
			this.purchase.Buy220Coins();
		}
		else if (a == 500)
		{
			this.purchase.Buy500Coins();
		}
		else if (a == 1500)
		{
			this.purchase.Buy1500Coins();
		}
		else if (a == 300)
		{
			this.purchase.Buy300Coins();
		}
	}

	public void buyNoAds()
	{
		this.purchase.BuyNoAds();
	}

	public void buyNoAdsForever()
	{
		this.purchase.BuyNoAdsForever();
	}

	public void buyUnlockAll()
	{
		this.purchase.BuyUnlockAll();
	}

	public void PurchaseCompleted(int n)
	{
		// Coins default to 500 when no count is saved. n indexes coinsValue, so n = 3 adds 1500.
		int @int = PlayerPrefs.GetInt("CoinsCount", 500);
		@int += this.coinsValue[n];
		PlayerPrefs.SetInt("CoinsCount", @int);
		TopPanelTailor.instance.checkCoinsCount();
		print("n Valuse---->" + n);
		print("n length---->" + this.buyBtns.Length);
		print("n Valuse---->" + this.buyBtns[n]);
		// Index 4, the 300-coin pack, bursts from JohnpaulObj instead of from buyBtns[4].
		if (n == 4)
		{
			this.ClaimCoins(this.JohnpaulObj);
		}
		else
		{
			this.ClaimCoins(this.buyBtns[n]);
		}
	}

	public void PurchaseFailed()
	{
		print("Inside Purchase Manager : FAILED");
	}

	public void PurchaseNonConsumableCompleted(int a)
	{
		if (a == 0)
		{
			PlayerPrefs.SetInt("GAME_NOADS", 1);
			this.removeAdsBtn.SetActive(false);
			print("Purchased - NO ADS Successfully");
			// Setting isClaimed makes dayCheck record the current time as the start of the
			// seven-day period.
			CommonManager.isClaimed = true;
			this.dayCheck();
		}
		else if (a == 1)
		{
			PlayerPrefs.SetInt("GAME_NOADS_FOREVER", 1);
			this.removeAdsBtn.SetActive(false);
			this.removeAdsForeverBtn.SetActive(false);
			PlayerPrefs.SetInt("GAME_NOADS", 1);
			PlayerPrefs.SetInt("GAME_NOADS_FLOOR", 1);
		}
		else if (a == 2)
		{
			PlayerPrefs.SetInt("GAME_UNLOCK", 1);
			this.unlockall_btn.SetActive(false);
			print("Purchased - UNLOCK ALL Successfully");
		}
	}

	public void dayCheck()
	{
		// isClaimed is cleared here, so the timestamp is written only once per claim.
		if (CommonManager.isClaimed)
		{
			DateTime now = DateTime.Now;
			CommonManager.isClaimed = false;
			string value = Convert.ToString(now);
			PlayerPrefs.SetString("7DAYSCHECK", value);
			this.removeAdsBtn.SetActive(false);
		}
		string @string = PlayerPrefs.GetString("7DAYSCHECK");
		if (@string.Length > 0)
		{
			DateTime t = Convert.ToDateTime(@string);
			// Days counts whole days only, so a claim made six days and 23 hours ago still keeps
			// the button hidden.
			if (DateTime.Now.Subtract(t).Days >= 7)
			{
				this.removeAdsBtn.SetActive(true);
				PlayerPrefs.DeleteKey("GAME_NOADS");
			}
			else
			{
				this.removeAdsBtn.SetActive(false);
			}
		}
		else
		{
			// With no saved timestamp, the no-ads flag is removed and the button is shown.
			this.removeAdsBtn.SetActive(true);
			PlayerPrefs.DeleteKey("GAME_NOADS");
		}
	}

	public void ClaimCoins(GameObject obj)
	{
		print("Chumma oru print");
		parentObj = new GameObject("Parent");
		parentObj.transform.SetParent(outerParent.transform);
		parentObj.SetScale(1f);
		parentObj.SetPosition(Vector3.zero);
		// Random.Range with ints excludes its upper bound and is evaluated again at each loop
		// test, so a burst has between 10 and 14 coins.
		for (int i = 0; i < UnityEngine.Random.Range(10, 15); i++)
		{
			GameObject coin = Instantiate(CoinPrefab);
			coin.transform.SetParent(parentObj.transform);
			Vector3 position = obj.GetPosition();
			position.x += UnityEngine.Random.Range(-0.5f, 0.5f);
			position.y += UnityEngine.Random.Range(-0.2f, 0.2f);
			coin.SetPosition(position);
			float scale = UnityEngine.Random.Range(0.3f, 0.6f);
			coin.SetScale(scale);
			coin.SetActive(true);
			coin.name = "Coins";
			float flightTime = UnityEngine.Random.Range(0.3f, 1f);
			// Each coin moves toward CoinPrefab over its own random flight time of 0.3 to 1
			// second; the parent holding the coins is destroyed after 1 second.
			coin.moveTo(coin, CoinPrefab, flightTime);
			coin.scaleTo(CoinPrefab.transform.localScale.x, CoinPrefab.transform.localScale.y, 0.4f, flightTime);
		}
		TopPanelTailor.instance.checkCoinsCount();
		Invoke("DestroyParent", 1f);
	}

	private void DestroyParent()
	{
		Destroy(parentObj.gameObject);
	}

	public void Claim20CoinsOnVideo()
	{
		// Video reward: adds 20 coins and plays the burst from the claim button.
		int @int = PlayerPrefs.GetInt("CoinsCount", 500);
		@int += 20;
		PlayerPrefs.SetInt("CoinsCount", @int);
		TopPanelTailor.instance.checkCoinsCount();
		this.ClaimCoins(this.ClaimBtn);
	}

	public void BillingCoins(int coin)
	{
		int @int = PlayerPrefs.GetInt("CoinsCount", 500);
		@int += coin;
		PlayerPrefs.SetInt("CoinsCount", @int);
		this.ClaimCoins(this.billingbtn);
	}

	private Purchaser purchase;

	public static PurchaseCoins Instance;

	public GameObject[] buyBtns;

	private int curPanel;

	public Text[] info_txt;

	public GameObject[] okBtn;

	public GameObject[] yesBtn;

	public GameObject[] noBtn;

	public GameObject removeAdsBtn;

	public GameObject removeAdsForeverBtn;

	public GameObject unlockall_btn;

	public GameObject CoinPrefab;

	public GameObject ClaimBtn;

	public GameObject billingbtn;

	public GameObject outerParent;

	public GameObject JohnpaulObj;

	private GameObject parentObj;

	/// <summary>
	/// Coin amounts in purchase index order, read by PurchaseCompleted.
	/// </summary>
	private int[] coinsValue = new int[]
	{
		100,
		220,
		500,
		1500,
		300
	};
}
