/*
 * Runs a canteen serving game: a customer walks in and orders through a popup, and the player
 * drags a matching item onto them. dishcount selects the order kind: 0 to 2 are each a fixed dish,
 * 3 is a random fruit and 4 is a random noodle. The popup's name stores the expected number, and
 * foodcheck compares it with the number parsed from the dragged object's name. After two correct
 * servings the customer leaves, and the exit move names randomcustomer for the next arrival.
 */
using UnityEngine;
using DoozyUI;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SchoolCanteen : MonoBehaviour
{
	//bool for customers 
	public bool[] CharinShop;
	public GameObject[] customers;
	public GameObject[] Cusomerpostion;
	public GameObject[] Cutomeroutposition;
	public GameObject[] PopUp;
	public GameObject[] handobj;
	public GameObject[] trayobj;
	public GameObject Hand;
	public GameObject Runobj;
	public GameObject tray;
	public GameObject Arrow;
	public Sprite[] dishSprs;
	public Sprite[] objSprs;
	public Sprite[] FruitSprs;
	public Sprite[] NoodleSprs;
	public Sprite[] JuiceSprs;
	public Sprite[] FruitpopupSprs;
	public int RandCust;
	int dishcount;
    int NameVal;
    int RandomVal; 

	int cusDisCnt;

    GameObject[] tempArr;
    Sprite[] tempsprs;

	void Start ()
	{
		handobj.EnableDrag (false);
		randomcustomer ();
	}
	
	void randomcustomer ()
	{
		tray.SetActive (false);
		trayobj.Active (false);
		// Integer Random.Range excludes the upper bound, so only customers 0 and 1 are picked; if
		// the chosen one is already flagged in the shop, this call does nothing more.
		RandCust = Random.Range (0, 2);
		if (CharinShop [RandCust] == false) {
			CharinShop [RandCust] = true;
			customerEntry ();
		}
	}
	void customerEntry ()
	{
		customers [RandCust].moveTo (customers [RandCust], Cusomerpostion [RandCust], 1, this.gameObject, "orderfood");
	}
	void orderfood ()
	{
		
        if (dishcount < 3) {
			PopUp [RandCust].SetActive (true);
			PopUp [RandCust].SetSprite (dishSprs [dishcount], 100, true);
			PopUp [RandCust].name = dishcount.ToString ();
			print (PopUp [RandCust].name);
			PopUp [RandCust].popUp (0, 1, 1);
			ShowHandMode ();
		} else if (dishcount == 3) {
            RandomVal = Random.Range (0, FruitSprs.Length);
            // CommonManager.dishOrder shares the chosen fruit or noodle index outside this class.
            CommonManager.dishOrder = RandomVal;
            PopUp [RandCust].SetActive (true);
			PopUp [RandCust].SetSprite (FruitpopupSprs [RandomVal], 100, true);
            PopUp [RandCust].name = RandomVal.ToString ();
			PopUp [RandCust].popUp (0, 1, 1);
			ShowHandMode ();
		} else if (dishcount == 4) {

            RandomVal = Random.Range (0, NoodleSprs.Length); 
            CommonManager.dishOrder = RandomVal;
            PopUp [RandCust].SetActive (true);
			PopUp [RandCust].SetSprite (NoodleSprs [RandomVal], 100, true);
            PopUp [RandCust].name = RandomVal.ToString ();
			PopUp [RandCust].popUp (0, 1, 1);
			// Noodle orders use arrow mode, where the popup itself is made draggable instead of a
			// hand item.
			ShowArrowMode ();
		}
		
	}
	void ShowHandMode ()
	{
		handobj [dishcount].EnableDrag (true);
		Hand.arrowhandAnim (handobj [dishcount], customers [RandCust], 1);
	}
	void ShowArrowMode ()
	{
		Arrow.SetPositionAndVisible (PopUp [RandCust], true);
		PopUp [RandCust].EnableDrag (true);
	}
	public void NoodleShow ()
	{
	}
	public void beginDrag (GameObject obj)
	{
		

        if (Hand != null) {
            Hand.HideHand ();
        }
		// Runobj takes the sprite and number of the current order, so NameVal below parses a digit
		// string; for example, fruit index 2 names it "2".
		if (dishcount < 3) {
			Runobj.SetSprite (objSprs [dishcount], 100, true);
			 Runobj.name = dishcount.ToString ();
		} else if (dishcount == 3) {
			Runobj.SetSprite (FruitSprs [RandomVal], 100, true);
            Runobj.name = RandomVal.ToString ();
        } else if (dishcount == 4) {
			Runobj.SetSprite (NoodleSprs [RandomVal], 100, true);
            Runobj.name = RandomVal.ToString ();
        }

        NameVal = int.Parse (Runobj.name);

            // The tray appears only while serving order kinds 1 to 3.
            if (dishcount > 0 && dishcount < 4) {
                tray.SetActive (true);
            } 
        }
	public void onDrag ()
	{
		Runobj.getMousePosition ();
	}
	public void EndDrag ()
	{
		float dist = Runobj.getDistance (customers [RandCust]);
		// Only a drop with getDistance below 2 is checked; Runobj is hidden either way.
		if (dist < 2) {
			foodcheck ();

        }
            Runobj.SetActive (false);
    }

    void foodcheck()
    {
        print ("Id---->" + NameVal + "fsdsdsd------>" + int.Parse (PopUp [RandCust].name));
        if (NameVal == int.Parse (PopUp [RandCust].name)) {
            Runobj.SetActive (false);
            handobj.EnableDrag (false);
            cusDisCnt++;
            if (dishcount < 3) {
                trayobj [dishcount].SetActive (true);
            } else if (dishcount == 3) {
                trayobj [dishcount].SetSprite (FruitSprs [RandomVal], 100, true);
            }
            PopUp [RandCust].popUp (1, 0, 1);
            // The next order kind is drawn from 1 to 4, so dish 0 only opens each customer's
            // visit.
            dishcount = Random.Range (1, 5);
           
        }
        if (cusDisCnt == 2)
        {
            cusDisCnt = 0;
            customerExit();
        }
        else
        {
            // On a mismatch dishcount is unchanged, so the same order kind repeats, with a new
            // random fruit or noodle drawn for kinds 3 and 4.
            orderfood();
        }
    }

	void customerExit ()
	{
		// Resetting dishcount and the CharinShop flag lets the next customer start again from dish
		// 0 and be chosen again.
		dishcount = 0;
        customers[RandCust].moveTo (customers [RandCust], Cutomeroutposition [RandCust], 1, this.gameObject, "randomcustomer");  
		CharinShop [RandCust] = false;
	}

}
