/*
 * 0.3 seconds after start, pauses time through Time.timeScale and GamePaused and shows the
 * instruction panel for LevelID; PlayBtn undoes all three.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Instructions : MonoBehaviour {
    public GameObject MinigameIns;
    public GameObject[] InstrArry;
    public int LevelID;
    public bool IsTutorial;
    // Use this for initialization
    void Start () {
        Invoke("checkTutorial", 0.3f);
    }
    public void PlayBtn()
    {
        Time.timeScale = 1;
        GamePaused.Instance.isGamePaused = false;
        MinigameIns.SetActive(false);
    }

    void checkTutorial()
    {
       
            Time.timeScale = 0;
            GamePaused.Instance.isGamePaused = true;
            MinigameIns.SetActive(true);
            // InstrArry must have an entry at index LevelID.
            InstrArry[LevelID].SetActive(true);
    }
}
