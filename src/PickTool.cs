/*
 * A drag tool that carries dust pieces one at a time into a bowl. BeginDrag records the start
 * position. onDrag picks up the first active dust piece within 1 unit of the hit object. EndDrag
 * drops it when within 1.5 units of bowlhit, and onComplete fires once the drop count equals
 * dust.Length.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PickTool : MonoBehaviour
{
	public GameObject Hand;
	public GameObject Arrow;
	public GameObject Loader;
	public GameObject Bar;

	public GameObject CurObj;
	public GameObject ToolHit;
	public GameObject CurHitObj;

	public GameObject dustobj;
	public GameObject bowlhit;
	public GameObject[] dust;


	public Sprite hitsprs, normalspr;
	public Sprite[] dustSprs;

	public bool IsDefaultStart;
	/// <summary>
	/// True while a piece is carried; it stays true if the piece is released away from the bowl, so
	/// the next drag keeps carrying it and picks nothing new.
	/// </summary>
	public bool DragStart;
	public int count;

	public UnityEvent onComplete;

	void Start()
	{
		if (IsDefaultStart) 
		{
			StartTool ();	
		}
	}

	void StartTool()
	{
		this.gameObject.popUp (0,0.8f, 1f);
		if (Hand != null) 
		{
			Hand.arrowhandAnim (this.gameObject, dust [0], 1f);
		}		
	}

	bool isPickstart;
	Sprite tempsprs;
	Vector3 pos;

	public void BeginDrag(GameObject obj)
	{
		Hand.HideHand ();
		CurObj = obj;
		pos = CurObj.transform.position;
		isPickstart = true;
		if (ToolHit != null) 
		{
			CurHitObj = ToolHit;
		}
		else 
		{
			CurHitObj = CurObj;
		}
	}

	public void onDrag()
	{
		CurObj.getMousePosition ();
		if (isPickstart && !DragStart) 
		{
			for (int i = 0; i < dust.Length; i++) 
			{
				float dist = CurHitObj.getDistance (dust [i]);
				if (dist < 1f && dust[i].activeSelf) 
				{
					DragStart = true;
					tempsprs = dust [i].GetSprite ();
					dustobj.SetActive (true);
					dust [i].SetActive (false);
					dustobj.SetSprite (tempsprs, 100, true);

					CurObj.SetSprite (hitsprs, 100, true);
					break;
				}
			}			
		}
	}

	public void EndDrag()
	{
		if(DragStart)
		{
			float dist = CurHitObj.getDistance (bowlhit);
			if (dist < 1.5f && dustobj.activeSelf) 
			{
				dustobj.SetActive (false);
				count++;
				SettingsManager.Instance.DropSnd ();
				GameObject bowldust = Instantiate (dustobj);
				bowldust.transform.SetParent (bowlhit.transform);
				// The copy sits below the bowl's centre and, as first sibling, is drawn behind the
				// bowl's other children.
				bowldust.transform.localPosition = new Vector3 (0f, -60f, 0f);
				bowldust.transform.localScale = Vector3.one;
				bowldust.transform.SetAsFirstSibling ();
				bowldust.SetActive (true);
				DragStart = false;
				CurObj.SetSprite (normalspr, 100, true);
				checkcount ();
			}
		}
		// The tool returns to its drag start whether or not anything was dropped.
		CurObj.transform.position = pos;
	}

	void checkcount()
	{
		if (count == dust.Length) 
		{ 
			onComplete.Invoke();
		}
	}

	void Update ()
	{
					
	}
}
