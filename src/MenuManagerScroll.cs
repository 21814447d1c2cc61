using UnityEngine;

public class MenuManagerScroll : MonoBehaviour
{
    public GameObject ScrollContent;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Saves the scroll position every frame so the menu reopens where it was left.
        PlayerPrefs.SetFloat("MenuXPos", ScrollContent.transform.position.x);
    }
    void Awake()
    {
        Vector3 temp = ScrollContent.transform.position;
        // Before any save the stored value is 0, which puts the content at x = 0.
        temp.x = PlayerPrefs.GetFloat("MenuXPos");
        ScrollContent.transform.position = temp;
    }
    
}
