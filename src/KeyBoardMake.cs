/*
 * Builds a keyboard one part at a time. The plate slides in and panelobj pops up with
 * popupSprs[curId]. Dragging panelobj within 3 units of the plate shows Modelsprs[curId] and
 * advances curId until CommonToolMake.KeyTool is reached. Backprocess uses the shared
 * CommonToolMake.processval to set a process sprite per call; after four buttons it raises KeyTool
 * to 7 and resumes the part sequence.
 */
using UnityEngine;

public class KeyBoardMake : MonoBehaviour
{
	public GameObject KeyPlate;
	public GameObject Hand;
	public GameObject Arrow;
	public GameObject panel;
	public GameObject panelobj;
	public GameObject curobj;
	public GameObject NextBtn;
	public GameObject finalNextBtn;
	public GameObject MoreBtn;
	public GameObject HAd;
	public GameObject[] Modelsprs;
	public GameObject[] movepos;
	public GameObject[] buttons;
	public Sprite[] popupSprs;
	public Sprite[] processSprs;
	public bool IsDefaultStart;
	public int curId;

	private Vector3 pos;

	void Start ()
	{
		panelobj.SetActive (false);
		panel.SetActive (false);
		buttons.Active(false);
		panelobj.EnableDrag(false);
		if (IsDefaultStart)
		{	if(Modelsprs.Length>0)
		 Modelsprs.Active (false);
		KeyPlate.moveTo(movepos[0],movepos[1],1f,gameObject,"SelectTool");
		}
			
	}

	void SelectTool()
	{
		panel.SetActive (true);
		panelobj.SetSprite (popupSprs [curId], 100, true);
		panelobj.popUp (0,1,1,gameObject,"HandShow");		
		// Sprite names must parse as integers; panelobj is renamed to the parsed value, so a
		// sprite named "07" gives the name "7".
		int val = int.Parse(popupSprs [curId].name.ToString ());
		panelobj.name = val.ToString ();
	}
	void HandShow()
	{
		panelobj.EnableDrag(true);
		Hand.arrowhandAnim(panelobj,Modelsprs[curId],1f);
	}		
	public void BeginDrag (GameObject obj)
	{
		Hand.HideHand();
		curobj = obj;
		pos = curobj.transform.position;
	}
	
	public void onDrag ()
	{
		
		curobj.getMousePosition ();
	}
	public void EndDrag()
	{
		Hand.HideHand ();
		float disBetween = curobj.getDistance(KeyPlate);
		if (disBetween <3f) {			
			panelobj.EnableDrag(false);
			curobj.SetActive (false);
			Modelsprs [curId].SetActive (true);
			curId++;
			if (curId < CommonToolMake.KeyTool) {			
				SelectTool ();
			} else {
				panel.SetActive (false);
				// With fewer than three parts, NextBtn appears after one second; with three or
				// more, the final buttons show and musicleve becomes 3.
				if (curId < 3) {
					Invoke ("NextSlide", 1f);
				} 
				else {
					MoreBtn.SetActive (true);
					finalNextBtn.SetActive (true);
					if(HAd!=null)HAd.SetActive(true);
					CommonManager.musicleve = 3;
					print ("hello");
				}
			}		
		}	
		// Runs on hit or miss, so panelobj is back in place for the next popup.
		curobj.transform.position = pos;
		}
	void NextSlide ()
	{
		NextBtn.SetActive (true);
	}
	
	public void Backprocess ()
	{print("Enterrrrrr"+CommonToolMake.processval);
		Modelsprs [1].SetSprite (processSprs[CommonToolMake.processval], 100, true);
		// Example: processval 4 sets KeyTool to 7 and reopens the panel for the current curId,
		// then processval becomes 5. processSprs needs an entry for every value reached.
		if (CommonToolMake.processval<4) {buttons[CommonToolMake.processval].SetActive(true);		
		} else {CommonToolMake.KeyTool=7;
			SelectTool();
			}
		CommonToolMake.processval++;
	}
}
