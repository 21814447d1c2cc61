/*
 * Runs a horizontal shooter scene. Start works out the world-space edges of the view, places the
 * player ship near the left edge, and starts two self-rescheduling timers that spawn asteroids and
 * enemies beyond the right edge. Spawned objects are parented under galaxy and moved by their
 * laser_beam component, which also reads the bounds kept here. healthUpdate updates the health
 * bar; at 0.1 or less it stops spawning, clears galaxy and calls RemoveLife.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GalaxyShooter : MonoBehaviour
{
    public Camera myCam;
    public float screenWidth;
    public float screenHeight;

    public float rightBound;
    public float leftBound;
    public float topBound;
    public float bottomBound;

    public GameObject star;
    public GameObject galaxy;
    public GameObject playerShip;
    public GameObject starBG;
    public GameObject healthBar;
    [Header("Prefabs")]
    public GameObject[] astroidsPrefab;
    public GameObject Enemy;

    public float health = 1f;
    // Start is called before the first frame update
    void Start()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        // The screen origin in world units is the offset added to the screen size. The ship then
        // acts as a temporary holder: each converted corner is written to its position, its x and
        // y are read back as bounds, and finally it goes back to the origin.
        Vector3 offSet = myCam.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));
        leftBound = offSet.x;
        rightBound = screenWidth + offSet.x;
        topBound = screenHeight + offSet.y;
        bottomBound = offSet.y;
        playerShip.transform.position = myCam.ScreenToWorldPoint(new Vector3(rightBound, topBound, 0f));
        rightBound = playerShip.transform.position.x;
        topBound = playerShip.transform.position.y;
        playerShip.transform.position = myCam.ScreenToWorldPoint(new Vector3(leftBound, bottomBound, 0f));
        leftBound = playerShip.transform.position.x;
        bottomBound = playerShip.transform.position.y;
        playerShip.transform.position = Vector3.zero;
        setupLevel();
    }

    void spawnStars()
    {
        for (int i = 0; i < 100; i++)
        {
            GameObject newStar = Instantiate(star);
            Vector3 randPos = Vector3.zero;
            randPos.x = UnityEngine.Random.Range(leftBound, rightBound);
            randPos.y = UnityEngine.Random.Range(bottomBound, topBound);
            newStar.transform.position = randPos;
            float scale = UnityEngine.Random.Range(0.3f, 1f);
            newStar.transform.localScale = new Vector3(scale, scale, scale);
        }
    }
    void setupLevel()
    {
        starBG.SetActive(true);
        // The ship starts 2.2 units inside the left bound, at height 0.
        Vector3 pointPos = new Vector3(leftBound + 2.2f, 0f, 0f);
        playerShip.transform.position = pointPos;
        // The first asteroid comes after 2 s and the first enemy after 4 s. Each spawner then
        // reschedules itself, so spawning continues until CancelInvoke.
        Invoke("spawnAstroids", 2f);
        Invoke("spawnEnemy", 4f);
    }

    void spawnAstroids()
    {
        // Range with int arguments excludes the maximum, so Length lets every asteroid prefab be
        // chosen.
        GameObject newAstroids = Instantiate(astroidsPrefab[UnityEngine.Random.Range(0, astroidsPrefab.Length)]);
        newAstroids.transform.SetParent(galaxy.transform);
        // New asteroids appear 5 units past the right bound, at a random height between the
        // bounds.
        newAstroids.transform.position = new Vector3(rightBound + 5f, UnityEngine.Random.Range(bottomBound, topBound), 0f);
        float scale = UnityEngine.Random.Range(0.5f, 1f);
        newAstroids.transform.localScale = new Vector3(scale, scale, scale);
        newAstroids.SetActive(true);
        newAstroids.GetComponent<laser_beam>().isActive = true;
        newAstroids.name = "ASTROIDS";

        newAstroids.GetComponent<SpriteRenderer>().sortingOrder = 10;
        // The next asteroid follows after a random 0.2 to 1.5 s.
        Invoke("spawnAstroids", UnityEngine.Random.Range(0.2f, 1.5f));
    }
    void spawnEnemy()
    {
        GameObject newEnemy = Instantiate(Enemy);
        newEnemy.transform.SetParent(galaxy.transform);
        newEnemy.transform.position = new Vector3(rightBound + 2f, UnityEngine.Random.Range(bottomBound + 1f, topBound - 1f), 0f);
        float scale = UnityEngine.Random.Range(0.6f, 0.8f);
        newEnemy.transform.localScale = new Vector3(scale, scale, scale);
        newEnemy.SetActive(true);
        newEnemy.GetComponent<laser_beam>().isActive = true;
        // Range with int arguments returns 0 or 1, so about half the enemies float up and down and
        // the rest move at speed 10.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            newEnemy.GetComponent<laser_beam>().isFloating = true;
        }
        else
        {
            newEnemy.GetComponent<laser_beam>().speed = 10f;
        }
        // laser_beam matches this exact name to decide whether a contact counts as an enemy hit.
        newEnemy.name = "ENEMY";
        Invoke("spawnEnemy", UnityEngine.Random.Range(0.5f, 5f));
    }

    public void healthUpdate()
    {
        healthBar.scaleTo(health, 1f, 1f, 0.5f);
        if(health <= 0.1f)
        {
            healthBar.SetScale(0f, 1f, 1f);
            // CancelInvoke with no arguments stops both pending spawn timers on this object.
            CancelInvoke();
            starBG.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            starBG.transform.GetChild(1).GetComponent<Animator>().enabled = false;
            starBG.transform.GetChild(2).GetComponent<Animator>().enabled = false;
            print("GameOver");
            // Destroy is deferred to the end of the frame, so childCount and the child indices
            // stay the same while this loop runs.
            for (int i = 0; i < galaxy.transform.childCount; i++)
            {
                Destroy(galaxy.transform.GetChild(i).gameObject);
            }
            TopPanelTailor.instance.RemoveLife(3);
        }
    }
}
