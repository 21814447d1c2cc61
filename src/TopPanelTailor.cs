/*
 * Holds the shared coin balance, score and lives for a game screen, reached through the static
 * instance set in Awake. Coins persist in PlayerPrefs under "CoinsCount", defaulting to 500, and
 * each addition or deduction rewrites both the pref and Coins_txt. Score and life changes redraw
 * the score text and dim hearts to show the lives left.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class TopPanelTailor : MonoBehaviour {
	private GamePaused pause;
	public static TopPanelTailor instance;
	public GameObject IAPPanel;
	public GameObject SettingPanel;
	public GameObject outofcoins;
	public GameObject life;	
	public Text Coins_txt = null;

	/// <summary>
	/// 2 means all hearts are full; each loss dims one more, and dropping below 0 ends the game.
	/// </summary>
	public int curLife = 2;
	public int TotalCoins;
	public UnityEvent[] RewardUnlocks;
	public int curScore;
	public int totalStar;
	public int highScore;
	public int curLevel;
	public int curStar;

	public GameObject[] heart;
	public Text score_txt;

void Awake(){
	instance = this;
}
	void Start () {
		// Cached in Start, so GamePaused.Instance must be set by then; updateScore tolerates null.
		pause = GamePaused.Instance;
		checkCoinsCount ();
	}

	public void checkCoinsCount(){
		TotalCoins = PlayerPrefs.GetInt ("CoinsCount",500);
		Coins_txt.text = "" + TotalCoins;
	}

	public void OpenIAPPanel(){
		IAPPanel.SetActive (true);
	}

	public void CloseIAPPanel(){
		IAPPanel.SetActive (false);
	}

	public void OpenSettingPanel(){
		SettingPanel.SetActive (true);
	}

	public void CloseSettingPanel(){
		SettingPanel.SetActive (false);
	}

	public void openOutOfPanel(){
		outofcoins.SetActive (true);
	}

	public void UnlockDressupReardWithCoin(GameObject obj){
		int tCoin = PlayerPrefs.GetInt ("CoinsCount",500);
		int coinSh =  obj.GetComponent<ObjManager> ().rewardPrice;
		print ("coinNeeded------->" + coinSh + "totalCointCont---->" + tCoin);
		// The pref balance is checked here, and removeStar checks the cached TotalCoins again
		// before deducting; RewardUnlocks[0] runs after that call.
		if (tCoin >= coinSh) {
			removeStar(coinSh);
			print ("Dont Comeeeee");
			RewardUnlocks [0].Invoke ();
		} else {
			openOutOfPanel ();
		}
	}

	public void removeStar(int starCount){
		if (TotalCoins >= starCount) {
			TotalCoins -= starCount;
			PlayerPrefs.SetInt ("CoinsCount", TotalCoins);
			Coins_txt.text = "" + TotalCoins;
		} else {
			openOutOfPanel ();
		}
	}

	public void addCoins(int coins){
		TotalCoins += coins;
		PlayerPrefs.SetInt ("CoinsCount", TotalCoins);
		Coins_txt.text = "" + TotalCoins;
	}

	public void RemoveLife(int s){
		curLife -= s;
		displayScoreAndStar();

		// Example: starting from 2, three RemoveLife(1) calls reach -1 and show the game-over
		// stars.
		if (curLife < 0) {
			GameOver.Instance.ShowStarOnly(curStar);
		}
	}

	public void updateScore(int s){
		curScore += s;
		// highScore lives only in this object and GamePaused and is not written to PlayerPrefs.
		if (curScore > highScore) {
			highScore = curScore;
			if (pause != null) {
				pause.highScore = highScore;
			}
		}
		if (pause != null) {
			pause.score = curScore;
		}
		displayScoreAndStar();
	}

	void displayScoreAndStar(){
		score_txt.text = curScore.ToString ();

		// Hearts are redrawn only while the life panel is active; the 1, 0 and -1 cases expect at
		// least three hearts.
		if (life.activeSelf) {
			for (int i = 0; i < heart.Length; i++) {
				heart [i].setAlpha (1f);
			}
			if (curLife == 2) {
				for (int i = 0; i < heart.Length; i++) {
					heart [i].setAlpha (1f);
				}
			} else if (curLife == 1) {
				heart [0].setAlpha (1f);
				heart [1].setAlpha (1f);
				heart [2].setAlpha (0.5f);
			} else if (curLife == 0) {
				heart [0].setAlpha (1f);
				heart [1].setAlpha (0.5f);
				heart [2].setAlpha (0.5f);
			} else if (curLife == -1) {
				heart [0].setAlpha (0.5f);
				heart [1].setAlpha (0.5f);
				heart [2].setAlpha (0.5f);
			}
		}
	}


}
