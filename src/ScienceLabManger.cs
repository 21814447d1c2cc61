/*
 * Runs a pet-care round. Choosing an animal opens it, and cleaning its dust marks it done; three
 * marked animals fire OnComplete. A separate drag brings a tool to the ear, which starts an ear
 * animation that clears six Dust pieces on a timed chain.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

public class ScienceLabManger : MonoBehaviour {

	public GameObject[] Animals;
	public GameObject[] Dustvar;
	public GameObject[] injury;
	public GameObject[] pets;
	public GameObject[] Dust;
	public GameObject Arrow;
	public GameObject CurObj;
	public GameObject ear;
	public GameObject AnimEar;
	public GameObject BudsDust;
	public GameObject DoneBtn;
	public GameObject Hand;
	public GameObject HAd;
	public GameObject MoreBtn;

	public GameObject[] HandObj;
	public int val;
	public int curId;
	public float[] AnimTime;
	public int[] checkval;

	public UnityEvent OnComplete;

	void Start () 
	{

	}
		

		public void chooseAnimal(GameObject obj)
		{
			// Takes the number after the first '-', so a name such as "Pet-2" selects index 2.
			val =int.Parse (obj.name.Split(new char[]{'-'})[1]);
			print(val);
			SettingsManager.Instance.BtnClickSnd ();
			Animals[val].SetActive(true);
		}

		public void CleanDust()
		{
			Dustvar[val].SetActive(false);
			pets[val].EnableDrag(false);
			checkval[val] = 1;
			ConditionCheck();

		}

		void ConditionCheck()
		{
			int k=0;
			for (int i = 0; i < Animals.Length; i++)
			{
				if (checkval [i] == 1) 
				{
					k++;
				}
			}

			// Exactly three checked animals count as complete; checkval needs as many entries as
			// Animals.
			if (k == 3) 
			{
			OnComplete.Invoke ();
			MoreBtn.SetActive (true);
				{
					if (HAd != null) 
					{
						HAd.SetActive (true);
					}
				}	
			}
		

		}

		public void BeginDrag(GameObject obj)
		{
		Hand.HideHand ();
			CurObj=obj;
		}

		public void OnDrag()
		{
			CurObj.getMousePosition ();
		}

		public void EndDrag()
		{	
			float dist = CurObj.getDistance (ear);
			if (dist < 3f) 
			{
				CurObj.SetActive (false);
				AnimEar.SetActive (true);
				Invoke ("DustObj",1f);
			}
		}

		void DustObj()
		{
			Dust[curId].SetActive (false);
			// Six steps of 0.166 raise the alpha by about 0.996 in all.
			BudsDust.setAlpha (BudsDust.getAlpha () + 0.166f);
			curId++;
			// Needs six Dust entries and AnimTime entries up to index 5; DustObj is called by name
			// through Invoke.
			if (curId < 6) {
				Invoke ("DustObj", AnimTime [curId]);
			}else
			{
				AnimEar.SetActive (false);
			DoneBtn.SetActive (true);
			}
		}

		public void HandShow()
		{
			Hand.arrowhandAnim (HandObj[0], HandObj[1], 1f);
		}

}
