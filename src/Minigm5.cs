/*
 * Runs a spot-the-difference round. One picture set is shown at random and its pair of tick arrays
 * is chosen. Each found difference lights both ticks with the same index. Once every index is
 * found, the next and more buttons and HAd appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class Minigm5 : MonoBehaviour 
{
	public GameObject nextBtn;
	public GameObject Morebtn;

	public GameObject HAd;

	public Text CountTxt;

	int n;

	public GameObject[] bticks;
	public GameObject[] Rticks;
	public GameObject[] Sets;

	public GameObject[] bticks1;
	public GameObject[] Rticks1;

	public GameObject[] bticks2;
	public GameObject[] Rticks2;

	public GameObject[] bticks3;
	public GameObject[] Rticks3;

	public GameObject[] bticks4;
	public GameObject[] Rticks4;

	public GameObject[] bticks5;
	public GameObject[] Rticks5;


	int[] found;

	void Start ()
	{
		Sets.Active (false);
		setDifference();
	}

	void setDifference()
	{
		n = Random.Range (0, Sets.Length);
		print (n);
		for (int i = 0; i < Sets.Length; i++) 
		{
			if (i == n) 
			{
				Sets[n].SetActive(true);					
			}
			else
			{
				Sets[i].SetActive(false);
			}
		}

		// Only n from 0 to 4 swaps the tick arrays; with more Sets, bticks and Rticks keep their
		// inspector values.
		if (n == 0) 
		{
			bticks = bticks1;
			Rticks = Rticks1;
		} 
		else if (n == 1) 
		{
			bticks = bticks2;
			Rticks = Rticks2;
		}
		else if (n == 2) 
		{
			bticks = bticks3;
			Rticks = Rticks3;
		}
		else if (n == 3) 
		{
			bticks = bticks4;
			Rticks = Rticks4;
		}
		else if (n == 4) 
		{
			bticks = bticks5;
			Rticks = Rticks5;
		}

		for (int i = 0; i < bticks.Length; i++) 
		{
			bticks [i].setAlpha (0f);
			Rticks [i].setAlpha (0f);
			// Ticks are named by index so clkdifference can parse the name back; Rticks must be at
			// least as long as bticks.
			bticks [i].name = i.ToString ();
			Rticks [i].name = i.ToString ();	
		}
		if (CountTxt != null) 
		{
			CountTxt.text = 0 + " / " + bticks.Length;	
		}


		found = new int[bticks.Length];
	}

	

	public void clkdifference(GameObject obj)
	{
		int id = int.Parse (obj.name);
		// Alpha 0 marks a difference not yet found, so a repeat click on a lit tick skips the
		// sound and marking.
		if (obj.getAlpha () == 0f) 
		{
			print ("come");
			SettingsManager.Instance.BtnClickSnd ();
			Rticks [id].setAlpha (1f);
			bticks [id].setAlpha (1f);
			
			found [id] = 1;
			obj.GetComponent<Image> ().enabled = true;
		}

		checkcond ();
	}

	void checkcond()
	{
		int val = 0;
		// For example, with 5 differences and 3 found, the text ends as "3 / 5".
		for (int i = 0; i < bticks.Length; i++) 
		{
			if (found [i] == 1) 
			{
				val++;
				if (CountTxt != null) 
				{
					CountTxt.text = val +  " / " + bticks.Length;	
				}
			}
		}

		if (val == bticks.Length) 
		{
			print ("over");
			nextBtn.SetActive (true);
			Morebtn.SetActive (true);
			if (HAd != null) 
			{
				HAd.SetActive (true);
			}
		}
	}

}
