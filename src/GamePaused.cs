/*
 * Keeps a pause controller alive across scene loads. Pressing Escape shows a score panel and sets
 * Time.timeScale to 0, except in the Bedroom and MiniGameMenu scenes. The panel's resume, menu,
 * home and restart actions all go through PanelOut, which sets timeScale back to 1 before any
 * scene is loaded. Other scripts reach this object through the static Instance and read or set
 * isGamePaused.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GamePaused : MonoBehaviour {

    public static GamePaused Instance;

    public GameObject Panel;
    public GameObject BlockPanel;

    bool isPanelIn;

    public bool isGamePaused;

    string[] sceneName = { "Bedroom", "MiniGameMenu" };

    public int score;
    public int highScore;

    public Text score_txt;
    public Text highScore_txt;

    // Use this for initialization
    void Start() {
        DontDestroyOnLoad(gameObject);
        // If more than one object carries the GamePaused tag, this object destroys itself; Awake
        // runs the same check.
        GameObject[] obj = GameObject.FindGameObjectsWithTag("GamePaused");
        if (obj.Length > 1)
        {
            for (int i = 0; i < obj.Length; i++)
            {
                if (i != 0)
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    void Awake()
    {
        // Instance is assigned only while it is empty, so the first object to wake keeps it.
        if (Instance == null) Instance = this;
        DontDestroyOnLoad(gameObject);
        GameObject[] obj = GameObject.FindGameObjectsWithTag("GamePaused");
        if (obj.Length > 1)
        {
            for (int i = 0; i < obj.Length; i++)
            {
                if (i != 0)
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    void Update()
    {
        //using ESC key to pause the game
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name != sceneName[0] )
            {
                if (SceneManager.GetActiveScene().name != sceneName[1])
                {
                    // isPanelIn blocks a second open while the panel is up, and only PanelOut
                    // clears it.
                    if (isPanelIn == false)
                    {
                        isPanelIn = true;
                        PanelIn();
                    }
                }
            }

        }
    }

    public void PanelIn()
    {
        //Display score and highscore
         score_txt.text = score.ToString();
         highScore_txt.text = highScore.ToString();

        Panel.SetActive(true);
        BlockPanel.SetActive(true);
        BlockPanel.GetComponent<BoxCollider2D>().enabled = true;
        // A timeScale of 0 stops scaled time, and Unity keeps the value across scene loads, which
        // is why PanelOut runs before each LoadScene below.
        Time.timeScale = 0;
        isGamePaused = true;
    }
    public void PanelOut()
    {
        Time.timeScale = 1;
        Panel.SetActive(false);
        BlockPanel.SetActive(false);
        BlockPanel.GetComponent<BoxCollider2D>().enabled = false;
        isPanelIn = false;
        isGamePaused = false;
    }

    public void ResumeGamePlay ()
    {
        //Resume Button
        PanelOut();
    }
    public void GoToMenu()
    {
        PanelOut();
        SceneManager.LoadScene("MiniGameMenu");
    }

    public void GoToHome()
    {
        PanelOut();
        SceneManager.LoadScene("Bedroom");
    }
    public void RestartLevel()
    {
        resumeGame();
        print("Ree");
        PanelOut();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// pauseGame and resumeGame change only the time scale and the flag; they leave the panel and
    /// isPanelIn untouched.
    /// </summary>
    public void pauseGame()
    {
        Time.timeScale = 0;
        isGamePaused = true;
    }

    public void resumeGame()
    {
        Time.timeScale = 1;
        isGamePaused = false;
    }
}
