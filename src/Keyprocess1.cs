/*
 * Waits for both wires to be connected. Each connect call fixes its wire's sprite, hides its arrow
 * and sets its flag in checkval, and nextBtn appears once both flags are 1.
 */
using UnityEngine;

public class Keyprocess1 : MonoBehaviour
{
    public GameObject[] Wires;
    public GameObject[] Arrows;
    public Sprite[] WireSprs;
    public int[] checkval;
    public GameObject nextBtn;
	// Use this for initialization
	void Start ()
    {
        // Replaces any inspector values, so both flags start at 0.
        checkval = new int[2];

    }
  	public void wireConnectLeft ()
    {
        Arrows[0].SetActive(false);
        Wires[0].EnableDrag(false);
        Wires[0].SetSprite(WireSprs[0], 100,true); ;
        checkval[0] = 1;
        checkConnection();
    }
    public void wireConnectRight()
    {
        Arrows[1].SetActive(false);
        Wires[1].EnableDrag(false);
        Wires[1].SetSprite(WireSprs[1], 100,true);
        checkval[1] = 1;
        checkConnection();
    }
    void checkConnection()
    {
        int valCheck = 0;
        for (int i=0;i<checkval.Length;i++)
        {
            if (checkval[i] == 1)
            {
                valCheck++;
                
            }            
        }
        if (valCheck == 2)
        {
         nextBtn.SetActive(true);

        }
    }
}
