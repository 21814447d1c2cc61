/*
 * Drives the game's top bar: it picks the main or mini-game panel at Start, shows the saved star
 * total, the current score and a per-scene high score, and dims hearts as lives are lost. Score,
 * star, life and level changes arrive through its public methods. These write PlayerPrefs where
 * needed and redraw the texts through displayScoreAndStar. When a GamePaused object is found,
 * score and high score are mirrored into it, and running out of lives passes curStar to GameOver.
 * claimCoins spawns a short coin burst under the first child and destroys it a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TopPanelUI : MonoBehaviour {
    /// <summary>
    /// Found by tag in Start and left null in scenes without a GamePaused-tagged object; every use
    /// except PauseGame checks for null first.
    /// </summary>
    GamePaused pause;
    public GameObject life;
    public GameObject level;
    public GameObject score;
    public GameObject IAP_Panel;
    public GameObject[] heart;
    public GameObject[] panels;
    public int curScore, totalStar, highScore;
    /// <summary>
    /// curLife counts down from 2, and the hearts show 2, 1, 0 and -1 as three, two, one and no
    /// full hearts. curStar holds only the stars gained through addStar in this run.
    /// </summary>
    public int curLevel, curLife = 2, curStar;
    public Text score_txt;
    public Text level_txt;
    public Text star_txt1, star_txt2;
    public bool IsMiniGame;
    public bool isLevel, isLife, isScore;
    public GameObject removeAdsBtn, unlockall_btn;
    public GameObject coinPrefab, starPrefab;
    GameObject parentObj;

    public static TopPanelUI Instance;
    public SettingsManager settingsMngr;

    private void Awake()
    {
        // The last instance to wake holds the static reference.
        Instance = this;

        // Missing keys default to 0, so a fresh install leaves both buttons untouched. GAME_UNLOCK
        // set to 1 applies EnableDrag(false) to removeAdsBtn as well as unlockall_btn.
        if(PlayerPrefs.GetInt("GAME_NOADS", 0) == 1)
        {
            removeAdsBtn.EnableDrag(false);
        }

        if(PlayerPrefs.GetInt("GAME_UNLOCK", 0) == 1)
        {
            removeAdsBtn.EnableDrag(false);
            unlockall_btn.EnableDrag(false);
        }
    }

	// Use this for initialization
	void Start () {

        GameObject rewardBtn = GameObject.Find("Reward Btn");
        GameObject designBtn = GameObject.Find("Design Btn");
        GameObject settingsObj = GameObject.Find("SettingPanel");

        // It is hidden before its position is copied below. An inactive object keeps its
        // transform, so the copy still reads the right place.
        if(rewardBtn != null) rewardBtn.SetActive(false);

        if(designBtn != null && IsMiniGame == false && rewardBtn != null) designBtn.transform.position = rewardBtn.transform.position;

        if (settingsObj != null) settingsMngr = settingsObj.GetComponent<SettingsManager>();

        if (GameObject.FindGameObjectWithTag("GamePaused") != null)
        {
            pause = GameObject.FindGameObjectWithTag("GamePaused").GetComponent<GamePaused>();
        }

		// Every panel starts hidden so that only the one picked below shows. Mini-game scenes need
		// at least two entries.
		for(int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(false);
        }

        if(IsMiniGame)
        {
            panels[1].SetActive(true);

            if (isLevel) level.SetActive(true);
            else level.SetActive(false);

            if (isScore) score.SetActive(true);
            else score.SetActive(false);

            if (isLife) life.SetActive(true);
            else life.SetActive(false);
        }
        else
        {
            panels[0].SetActive(true);
        }

        // This runs after pause is looked up, so the stored high score also reaches the pause
        // panel.
        preCheckScoreAndStar();
	}

    public void GoToHome()
    {
        SceneManager.LoadScene("Bedroom");
    }

    public void GoToStoryWorld()
    {
        SceneManager.LoadScene("StoryLevel");
    }

    public void GoToMiniGames()
    {
        SceneManager.LoadScene("MiniGameMenu");
    }

    /// <summary>
    /// Throws if Start found no GamePaused-tagged object.
    /// </summary>
    public void PauseGame()
    {
        pause.PanelIn();
    }

    /// <summary>
    /// Time is frozen only when a GamePaused singleton exists. closeIAPPanel undoes both steps
    /// under the same check.
    /// </summary>
    public void StoreBtnClick()
    {
        if (GamePaused.Instance != null)
        {
            Time.timeScale = 0;
            GamePaused.Instance.isGamePaused = true;
        }

        IAP_Panel.SetActive(true);
    }

    public void closeIAPPanel()
    {
        if (GamePaused.Instance != null)
        {
            Time.timeScale = 1;
            GamePaused.Instance.isGamePaused = false;
        }

        IAP_Panel.SetActive(false);
    }

    public void vibrate()
    {

    }

    public void updateScore(int s)
    {
        curScore += s;

        // Example: in the scene Bedroom the record is saved under the key HighScoreBedroom, so
        // each scene keeps its own high score.
        if (curScore > highScore)
        {
            highScore = curScore;
                
            PlayerPrefs.SetInt("HighScore" + SceneManager.GetActiveScene().name, highScore);

            if(pause != null)
            {
                pause.highScore = highScore;
            }
        } 

        if(pause != null)
        {
            pause.score = curScore;
        }

        displayScoreAndStar();
    }

    public void updateStar(int s)
    {
        totalStar += s;

        PlayerPrefs.SetInt("StarCount", totalStar);

        displayScoreAndStar();
    }

    /// <summary>
    /// Raises both the run's tally, later passed to GameOver, and the saved total. removeStar
    /// lowers only the saved total.
    /// </summary>
    public void addStar(int starCount)
    {
        curStar += starCount;
        updateStar(starCount);
    }

    public void removeStar(int starCount)
    {
        totalStar -= starCount;
        PlayerPrefs.SetInt("StarCount", totalStar);
        displayScoreAndStar();
    }

    /// <summary>
    /// Writes level_txt directly, because displayScoreAndStar never touches it.
    /// </summary>
    public void UpdateLevel(int n)
    {
        curLevel += n;
        level_txt.text = curLevel.ToString();
    }

    public void RemoveLife(int s)
    {
        curLife -= s;

        displayScoreAndStar();

        // Example: starting at 2, three calls of RemoveLife(1) give 1, 0 and then -1, which dims
        // the last heart and opens the star-only game-over view.
        if(curLife < 0)
        {
            GameOver.Instance.ShowStarOnly(curStar);
        }
    }

    public void preCheckScoreAndStar()
    {
        totalStar = PlayerPrefs.GetInt("StarCount", 0);

        highScore = PlayerPrefs.GetInt("HighScore" + SceneManager.GetActiveScene().name, 0);

        if(pause != null)
        {
            pause.highScore = highScore;
            pause.score = curScore;
        }

        print("HighScore" + SceneManager.GetActiveScene().name + " / " + highScore);

        displayScoreAndStar();
    }

    private void displayScoreAndStar()
    {
        star_txt1.text = totalStar.ToString();
        star_txt2.text = totalStar.ToString();
        score_txt.text = curScore.ToString();

        // Hearts are drawn only while the life group is active. The branches below index heart[0]
        // to heart[2], so the array needs at least three entries. A value below -1 matches no
        // branch and leaves every heart at setAlpha(1).
        if(life.activeSelf)
        {
            for (int i = 0; i < heart.Length; i++)
            {
                heart[i].setAlpha(1);
            }

            if (curLife == 2)
            {
                for (int i = 0; i < heart.Length; i++)
                {
                    heart[i].setAlpha(1);
                }
            }
            else if (curLife == 1)
            {
                heart[0].setAlpha(1);
                heart[1].setAlpha(1);
                heart[2].setAlpha(0.5f);
            }
            else if (curLife == 0)
            {
                heart[0].setAlpha(1);
                heart[1].setAlpha(0.5f);
                heart[2].setAlpha(0.5f);
            }
            else if (curLife == -1)
            {
                heart[0].setAlpha(0.5f);
                heart[1].setAlpha(0.5f);
                heart[2].setAlpha(0.5f);
            }
        }
    }

    public void claimCoins(GameObject obj, int count = 1)
    {
        addStar(count);

        // A fresh container for each claim lets destroyParent remove the whole burst at once.
        parentObj = new GameObject("Parent");
        parentObj.transform.SetParent(transform.GetChild(0).transform);
        parentObj.SetScale(1);
        parentObj.SetPosition(Vector3.zero);

        // The bound is a new Random.Range(6,15) at every check, and the int version excludes 15.
        // Since i from 0 to 5 always passes, each claim spawns between 6 and 14 coins.
        for (int i = 0; i < Random.Range(6,15); i++)
        {
            GameObject newObj = Instantiate(coinPrefab);
            newObj.transform.SetParent(parentObj.transform);

            Vector3 pos = obj.GetPosition();
            pos.x += Random.Range(-2f, 2f);
            pos.y += Random.Range(-0.5f, 0.5f);
            
            newObj.SetPosition(pos);

            float scale = Random.Range(0.6f, 0.8f);
            newObj.SetScale(scale);
            newObj.SetActive(true);
            newObj.name = "Coins";
            // Each coin gets its own travel time from 0.3 to 1 seconds, shared by its move and
            // scale calls.
            float coinMoveTime = Random.Range(0.3f, 1);
            newObj.moveTo(newObj, coinPrefab, coinMoveTime);
            newObj.scaleTo(coinPrefab.transform.localScale.x, coinPrefab.transform.localScale.y, 0.4f, coinMoveTime);
        }

        // One second matches the longest coin travel time drawn above.
        Invoke("destroyParent", 1);
    }

    void destroyParent()
    {
        Destroy(parentObj.gameObject);
    }
}
