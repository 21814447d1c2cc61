/*
 * Steps through four tables in order: only the table showing an arrow can be dragged, and each
 * button call moves that table out and unlocks the next one. The fourth call fires onCompleteDrag.
 */
using UnityEngine;
using UnityEngine.UI;

public class tableArrangement : MonoBehaviour {

	public GameObject[] Tables;
	public GameObject[]tableInPositions;
	public GameObject[] TableOutPositions;
	public GameObject[] TableArrow;
	public GameObject curObj;
	public int TempCount;
	public UnityEngine.Events.UnityEvent onCompleteDrag;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < Tables.Length; i++) 
		{
			Tables [i].EnableDrag(false);
		}
		TableArrow [0].SetActive (true);
		Tables [0].EnableDrag (true);
	}
	
	/// <summary>
	/// a runs from 0 to 3, and only values below 3 enable a next table. TempCount counts calls
	/// rather than tables, so the event fires on the fourth call and the count then resets.
	/// </summary>
	public void TableBtns(int a)	//call in each button led
	{
		TableArrow [a].SetActive (false);
		Tables[a].moveTo(Tables[a],TableOutPositions[a],1f);
		Tables [a].EnableDrag (false);
		if (a < 3) 
		{
			TableArrow [a + 1].SetActive (true);
			Tables [a + 1].EnableDrag (true);
		}
		TempCount++;
		if (TempCount == 4)
		{
			callbtn ();
		}
	}

	void callbtn (){
		onCompleteDrag.Invoke ();
		TempCount = 0;
	}
}
