/*
 * Steps a guitar build through curId 0 to 10. Each step either slides in panel[curId] or reuses
 * the open panel. The player drags a tool to the guitar, and a drop within 5 units shows
 * Dots[curId] and Anim[curId], then AnimEnd advances curId after AnimTime[curId]. Objects with
 * certain names drag the separate runobj and set IsScrew, which tells EndDrag which object to
 * measure; a drop within 10 units of WireGuitar swaps in the finished guitar and buttons.
 */
using UnityEngine;
public class GuitarToolTwo : MonoBehaviour
{
	public GameObject[] Tools;
	public GameObject[] Anim;
	public GameObject[] Poss;
	public GameObject[] Dots;
	public GameObject[] panel;
	public GameObject Hand;
	public GameObject Arrow;
	public GameObject Guitar;
	public GameObject curobj;
	public GameObject runobj;
	public GameObject FinalDneBtn;
	public GameObject ScrewGuitar;
	public GameObject topGuitar;
	public GameObject Guitarparts;
	public GameObject FinalGuitar;
	public GameObject WireGuitar;
	public GameObject MoreBtn;
	public GameObject HAd;
	public int curId;
	public bool isDefaultStart;
	public bool IsScrew;
	public float[] AnimTime;
	public Sprite DragSprs;
	public Sprite buttonsprs;
	public Sprite TopSprs;
	public Sprite Butsprs;
	private Vector3 pos;

	void Start ()
	{

		if (isDefaultStart)
		startTool();
	}
	public void finishguitar()
	{
		CommonManager.musicleve = 2;
		}

	void startTool()
	{		
		panel[curId].moveTo(Poss [1],Poss [0],1f,gameObject,"SeletTool");
	}
	void SeletTool()
	{
		Tools[curId].EnableDrag (true);
		Hand.arrowhandAnim (Tools[curId],Guitar,1f);	
	}

	public void BeginDrag (GameObject obj)
	{
		Hand.HideHand ();
		curobj = obj;
		pos = curobj.transform.position;
		// Only the names Screw, Button, Top and But set IsScrew; any other object is dragged
		// itself and measured in the else branch of EndDrag.
		if(curobj.name=="Screw")
		{
			IsScrew=true;
			runobj.SetPosition(curobj);
			runobj.SetSprite(DragSprs, 100, true);	
		}
		if(curobj.name=="Button")
		{
			IsScrew=true;
			runobj.SetPosition(curobj);
			runobj.SetSprite(buttonsprs, 100, true);	
		}
		if(curobj.name=="Top")
		{
			IsScrew=true;
			runobj.SetPosition(curobj);
			runobj.SetSprite(TopSprs, 100, true);	
		}
		if(curobj.name=="But")
		{
			IsScrew=true;
			runobj.SetPosition(curobj);
			runobj.SetSprite(Butsprs, 100, true);	
		}
	}

	public void onDrag()
	{		
		curobj.getMousePosition ();
	}
	public void onrunobjDrag()
	{
		runobj.getMousePosition ();
	}
	public void EndDrag()
	{
		if(IsScrew)
		{
			float disBetween = runobj.getDistance(Guitar);
			if(disBetween<5f)
			{
				if(curobj.name=="Screw"||curobj.name=="Button"||curobj.name=="Top"||curobj.name=="Top"||curobj.name=="But")
				{
					SettingsManager.Instance.DropSnd ();
					print ("dropSound");
				}
				IsScrew=false;
				runobj.SetActive(false);
				Tools[curId].EnableDrag(false);
				Dots[curId].SetActive(true);
				Anim[curId].SetActive(true);
				Invoke("AnimEnd",AnimTime[curId]);
			}
			// runobj is hidden on a miss too; curobj did not move in this branch, so it is not
			// reset.
			runobj.SetActive(false);
		}else
		{
		float disBetween = curobj.getDistance(Guitar);
		if(disBetween<5f)
		{print(curId);
			if(curId==0||curId==1||curId==2||curId==3||curId==4||curId==5)
			{
				SettingsManager.Instance.DropSnd ();

				
			}
			// At step 6, panel[5] is hidden and ScrewGuitar shown; AnimEnd hides ScrewGuitar again
			// when step 6 ends.
			if(curId==6)
			{
				
				ScrewGuitar.SetActive(true);
				panel[curId-1].SetActive(false);	
			}
			curobj.SetActive(false);
			Tools[curId].EnableDrag(false);
			Dots[curId].SetActive(true);
			Anim[curId].SetActive(true);
				Invoke("AnimEnd",AnimTime[curId]);
				print ("Screwing_Sound");

		}
		// curobj goes back to its start on hit or miss; on a hit it is also hidden.
		curobj.transform.position = pos;
	}
	}
	public void FinalEndDrag()
	{
		float disBetween = curobj.getDistance(WireGuitar);
		print (disBetween);
		if(disBetween<10f)
		{			
		curobj.SetActive(false);
		Dots.Active(false);
		Anim.Active(false);panel.Active(false);
		Tools.Active(false);		
		topGuitar.SetActive(false);
		ScrewGuitar.SetActive(false);
		topGuitar.SetActive(false);
		Guitarparts.SetActive(false);
		FinalGuitar.SetActive(true);
		WireGuitar.SetActive(false);
		FinalDneBtn.SetActive(true);
		MoreBtn.SetActive(true);
		if(HAd!=null)HAd.SetActive(true);
		CommonManager.musicleve=2;
		}
	}
	void AnimEnd()
	{
		
		Anim[curId].SetActive(false);
		// At curId 10 only the animation is hidden; curId stays 10 and no tool is enabled.
		if(curId<10)
		{
			if(curId==6)
			{
				
				ScrewGuitar.SetActive(false);
			}			
			curId++;
			print("curId------>"+curId);
			// After the increment, steps 1, 2, 5, 7, 8 and 10 bring in a new panel through
			// startTool, while 3, 4, 6 and 9 reuse the open one through SeletTool. Example: ending
			// step 4 gives curId 5, hides panel[4] and slides in panel[5].
			if(curId<3||curId==5||curId==7||curId==8||curId==10)
			{
				if(curId==5)
				{panel[curId-1].SetActive(false);}
				if(curId==8)
				{
					Guitarparts.SetActive(false);
					topGuitar.SetActive(true);
					Guitar.SetActive(false);
				}
				if(curId==10)
				{
					topGuitar.SetActive(false);
					WireGuitar.SetActive(true);
				}
				startTool();
				
			}else if(curId!=8)
			{
				SeletTool();
			}
		}
	}
	void Update ()
	{
		
		}
}
