/*
 * Each clicked bug is disabled and hidden; once the click count reaches Bugs.Length, Heatballs is
 * shown.
 */
using UnityEngine;

public class RatMainInjury : MonoBehaviour 
{
	public GameObject Arrow;
	public GameObject Heatballs;

	public GameObject[] Bugs;

	int val;

	void Start ()
	{
		Arrow.SetPositionAndVisible(Bugs[0],true);
	}

	
	public void BugsClk (GameObject obj)
	{
		obj.EnableDrag (false);
		obj.SetActive (false);
		val++;
		if (val >= Bugs.Length) 
		{
			Heatballs.SetActive (true);
		}
	}

	void Update () 
	{
	
	}
}
