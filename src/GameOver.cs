/*
 * Shows the game-over panel at most once per instance: it pauses the game, fills the coin, score
 * and high-score texts from TopPanelTailor, and adds the awarded stars to the saved "StarCount"
 * preference. The restart, home and menu handlers each resume the game before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameOver : MonoBehaviour
{
    public GameObject panelBlack;
    public GameObject panel;
    public Text star_txt;
    public Text score_txt;
    public Text highScore_txt;


    private int star;
    private int highScore;
    /// <summary>
    /// Set on the first ShowStarOnly call, so later calls do nothing and the stars are not added
    /// twice.
    /// </summary>
    bool isOpened;
    public static GameOver Instance;

    private void Awake()
    {
        Instance = this;
    }


    public void ShowStarOnly(int starCount)
    {
        if (isOpened == false)
        {
            isOpened = true;
            GamePaused.Instance.pauseGame();
            // This star text shows the total coins, not starCount.
            star_txt.text = TopPanelTailor.instance.TotalCoins.ToString();
            panelBlack.SetActive(false);
            star = starCount;
            panel.SetActive(true);
            updateStarCount(star);
            panelBlack.SetActive(true);
            score_txt.text = TopPanelTailor.instance.curScore.ToString();
            highScore_txt.text = TopPanelTailor.instance.highScore.ToString();


        }
    }


    public void OnRestart()
    {
        print("R123");
        GamePaused.Instance.resumeGame();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnHome()
    {
        GamePaused.Instance.resumeGame();
        SceneManager.LoadScene("Menu");
    }

    public void OnMenu()
    {
        GamePaused.Instance.resumeGame();
        SceneManager.LoadScene("MiniGameMenu");
    }


    void updateStarCount(int n)
    {
        // If no count is saved yet, it starts from 0; for example, a saved 5 plus n = 3 stores 8.
        int starCount = PlayerPrefs.GetInt("StarCount", 0);
        starCount += n;
        PlayerPrefs.SetInt("StarCount", starCount);
    }



}
