/*
 * Puts this object's particle renderer on the "Particle" sorting layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SortingLayerOrder : MonoBehaviour
{
    void Start()
    {
        this.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "Particle";
        

    }

}
