using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuText : MonoBehaviour
{
    public int indexToLoad;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Replaces the current scene with the one at indexToLoad in the build settings.
    /// </summary>
    public void LoaderThing()
    {
        SceneManager.LoadScene(indexToLoad);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
