using UnityEngine;

/// <summary>
/// Empty menu component.
/// </summary>
public class menuManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
