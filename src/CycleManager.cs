using UnityEngine;

public class CycleManager : MonoBehaviour
{
    public GameObject panelPopup;
    int val;
    public GameObject[] CycleOrder;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void Choosecycle(GameObject obj)
    {
        // The chosen object's name must be a whole number from 1 up, since it selects
        // CycleOrder[val - 1].
        val = int.Parse(obj.name.ToString());
        panelPopup.SetActive(false);
        CycleOrder[val - 1].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
