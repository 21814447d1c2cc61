/*
 * Counts Dragtoolcheck calls in checkId and offers helpers that show Arrow at Nose and set Model's
 * sprite to CharSprs.
 */
using UnityEngine;

public class InjuryBat : MonoBehaviour
{
	public int checkId;

	public GameObject Arrow;

	public GameObject Nose;

	public GameObject Model;

	public Sprite CharSprs;
	// Use this for initialization
	void Start ()
	{	
	}

	public void Dragtoolcheck ()
	{
		checkId++;
	}

	public void ArrowPos()
	{
		Arrow.SetPositionAndVisible (Nose,true);
	}

	public void modelchange()
	{
		Model.SetSprite (CharSprs, 100, true);
		}
}
