/*
 * Runs a fill-the-blanks word game. Each box gets a random word from the fixed list, with its
 * picture and some letters shown as "_". Dragging a letter tile onto a box fills one matching
 * blank. When no box has a blank left, the letters are hidden and the next and more buttons are
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class minigm1 : MonoBehaviour 
{	
	public Text[] DisplayTxt;
	public string curLetter;
	public string[] objName;
	public string[] objName2;

	 string[] strArr = new string[] { "BALL","RATTLE","TRAIN","DRUM","DUCK","RABBIT","CAR","CUBE","DOLL","HELICOPTER" };
	List<string> strArrList = new List<string>();

	public GameObject[] Boxes;
	public GameObject[] boxobjs;
	public  List<Sprite> imgListSprs =new List<Sprite>();
	public int[] randval;

	int totalBox = 1;

	Vector3 Pos;
	public GameObject Letters;
	public GameObject morebtn;
	public GameObject Nxtbtn;

	public GameObject HAd;

	public Sprite[] imageSprs;

	void Start ()
	{
		randval = new int[10];
		PrepareStage ();
	}

	void PrepareStage()
	{
		totalBox = Boxes.Length;

		// imageSprs must have at least as many entries as strArr; each word pairs with the sprite
		// at the same index.
		for(int i=0;i<strArr.Length;i++)
		{
			strArrList.Add (strArr[i]);
			imgListSprs.Add (imageSprs [i]);
		}

		objName = new string[totalBox];
		objName2 = new string[totalBox];
		for (int i = 0; i < objName.Length; i++) 
		{
			int ran = Random.Range (0, strArrList.Count);
			objName2 [i] = strArrList [ran];
			boxobjs [i].SetSprite (imgListSprs [ran], 100,true);
			// The word is removed by value and the sprite by index, so both lists shrink together,
			// pairs stay aligned and no word repeats across boxes; there can be no more Boxes than
			// words.
			strArrList.Remove (objName2 [i]);
			imgListSprs.Remove (imgListSprs [ran]);
			objName[i] = WordSlicer (objName2 [i]);
		
			DisplayTxt [i].text = objName [i];
		}
	}



	void CheckWord(int BoxID)
	{
		
		// Skips when the box is already complete or its answer lacks the dragged letter.
		if (objName [BoxID].Contains ("_")&& objName2[BoxID].Contains(curLetter)) 
		{
			string[] strArry1 = new string[objName[BoxID].Length];
			for (int j = 0; j < objName[BoxID].Length; j++) 
			{
				strArry1 [j] = objName[BoxID].Substring (j, 1);
			}

			string[] strArry2 = new string[objName2[BoxID].Length];
			for (int j = 0; j < objName2[BoxID].Length; j++) 
			{
				strArry2 [j] = objName2[BoxID].Substring (j, 1);
			}

			for (int i = 0; i < objName[BoxID].Length; i++) 
			{
				// Fills only the first blank whose answer letter matches, then returns: answer
				// "DUCK" shown as "D_C_" with "K" becomes "D_CK".
				if (strArry1 [i] == "_" && strArry2 [i] == curLetter) 
				{
					strArry1 [i] = curLetter;
					print (objName [BoxID]);
					objName[BoxID] = string.Empty;
					for (int j = 0; j < objName2[BoxID].Length; j++) 
					{
						objName [BoxID] = (objName [BoxID] + strArry1 [j]);
					}
                    SettingsManager.Instance.DropSnd();
                    RefreshBoxes ();
					checklevel ();

					return;
				} 
			}
		}
	}
	void RefreshBoxes()
	{
		for (int i = 0; i < objName.Length; i++) 
		{
			DisplayTxt [i].text = objName [i];
		}
	}

	/// <summary>
	/// Replaces random letters with "_"; picks may repeat, so fewer blanks than blankCount can appear.
	/// </summary>
	string WordSlicer(string str)
	{
		int blankCount = 0;

		string[] strArry = new string[str.Length];

		for (int j = 0; j < strArry.Length; j++) 
		{
			strArry[j] = str.Substring(j,1);
		}

		if (str.Length < 2) 
		{
			blankCount = 1;

		}
		else
		{
			// The upper bound is exclusive: "BALL" gives Range(2, 2), which returns 2, and
			// "HELICOPTER" gives 2 to 7.
			blankCount = Random.Range (2, str.Length-2);
		}
		print (blankCount);
		while (blankCount > 0) 
		{
			int ran = Random.Range (0, str.Length);
			strArry [ran] = "_";
			blankCount--;
		}

		str = string.Empty;

		for (int j = 0; j < strArry.Length; j++) 
		{
			str = str + strArry[j];
		}

		return str;
	}

	void checklevel()
	{
		int i=0;
		for (int j = 0; j < objName.Length; j++) 
		{
			
			if (objName [j].Contains ("_")== false ) 
			{
				i++;				
			}
		}

		// totalBox was set to Boxes.Length in PrepareStage.
		if (i == totalBox) 
		{
			print ("conditioin true");

			if (HAd != null) 
			{
				HAd.SetActive (true);
			}
			Nxtbtn.SetActive (true);
			morebtn.SetActive (true);
			Letters.SetActive (false);
		}
	}


	GameObject curObj;
	public void BeginDrag(GameObject obj)
    {
		curObj = obj;
		Pos = curObj.GetPosition ();
		// The tile's name is the letter it places.
		curLetter = obj.name;
	
	}

	public void OnDrag()
    {
		
		curObj.getMousePosition ();
	}

	public void EndDrag()
    {
		for (int i = 0; i < Boxes.Length; i++) 
		{
			float dist = curObj.getDistance (Boxes [i]);
			// Only the first box within 2 units is tried; the tile always returns to its start
			// afterwards.
			if (dist < 2f) 
			{
				CheckWord(i);
				break;
			} 
		}
		curObj.resetObjPos (Pos, false);
	}
}
