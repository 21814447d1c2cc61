/*
 * Hides every flower particle system at startup and shows and plays them all when
 * PlayFlowerParticle is called; the holder persists across scene loads.
 */
using UnityEngine;

public class FlowerParticle : MonoBehaviour
{

    public ParticleSystem[] FlowerP;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Awake()
    {
        for (int i = 0; i < FlowerP.Length; i++)
        {
            FlowerP[i].gameObject.SetActive(false);
        }

        DontDestroyOnLoad(gameObject);

        GameObject[] objs = GameObject.FindGameObjectsWithTag("Respawn");

        // With two or more Respawn-tagged objects, this object destroys itself, whichever instance
        // it is.
        if (objs.Length > 1)
        {
            for (int i = 0; i < objs.Length; ++i)
            {
                if (i != 0)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
    public void PlayFlowerParticle()
    {
        for (int i = 0; i < FlowerP.Length; i++)
        {
            // Awake deactivated these objects, and Play has no visible effect while they stay
            // inactive.
            FlowerP[i].gameObject.SetActive(true);
            FlowerP[i].Play();
        }

    }
}
