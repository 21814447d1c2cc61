/*
 * Advances through six tool buttons with the static CommonToolMake.buttonsval1, so progress
 * carries across instances. Each changeSprs swaps one model sprite and shows the next button, and
 * the sixth fires onComplete.
 */
using UnityEngine;
using UnityEngine.Events;

public class process2 : MonoBehaviour 
{
	public GameObject[] buttons;
	public GameObject[] models;
	public Sprite[] imagesprs;
	public bool DefaultStart;

	public UnityEvent onComplete;

	void Start () 
	{
		SelectTool ();
	}
	void SelectTool()
	{
		buttons.Active (false);
		// Needs six entries in buttons, models and imagesprs.
		if (DefaultStart && CommonToolMake.buttonsval1 < 6) 
		{
			buttons [CommonToolMake.buttonsval1].SetActive (true);
			print ("!Click---->" + CommonToolMake.buttonsval1);
		}
	}
	public void changeSprs()
	{
		print ("!st---->" + CommonToolMake.buttonsval1);
		models[CommonToolMake.buttonsval1].SetSprite(imagesprs[CommonToolMake.buttonsval1],100,true);
		CommonToolMake.buttonsval1++;
		print ("CommonToolMake.buttonsval1----->" + CommonToolMake.buttonsval1);
		if (CommonToolMake.buttonsval1 < 6) 
		{
			SelectTool ();
		}
		else
		{
			onComplete.Invoke ();
		}
	}

	
	void Update () 
	{
	
	}
}
