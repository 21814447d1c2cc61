/*
 * Runs a juice-making screen. Fruits and part items are dragged to the mixer, and each accepted
 * drop fills the next MixItem slot and advances curCount. The mix button shakes the machine for
 * about 100 frames, and Done stores the chosen juice and resets the scene. Numeric object names
 * are parsed into n and val, which select sprites and slots. Start runs after the first OnEnable
 * and disables partItem dragging again; later enables only run OnEnable.
 */
using UnityEngine;
using DG.Tweening;
public class JuiceMaker : MonoBehaviour
{
	public GameObject[] Fruits;
	
	public GameObject[] partItem;
	public GameObject Milk;
	public GameObject Arrow;
	public GameObject Hand;
	public GameObject milkPart;
	public GameObject[] MixItem;
	public GameObject[] AnimImg;
	public GameObject[] Objects;
	public GameObject MenuOrder;
	public GameObject Mixer;
	public GameObject CurObj;
	public GameObject btn;
	public GameObject Machine;
	public GameObject juiceImg;
	public GameObject DoneBtn;
	public GameObject nextBtn;
	public GameObject GlassImg;
	public GameObject JuiceCol;
	public GameObject panelpop;
	public bool IsOnStart;
	public bool IsMixStart;
	public string LevelName;
	public int[] AnimTime;
	public int JuiceId;
	public int curCount;
	public int juiceCount;
	public  Sprite[] MenuOrderItem;
	public  Sprite[] fruitPiece;
	public  Sprite[] juiceSprs;
	public  Sprite[] juiceColSprs;
	public CharacterQueue CQ;
	public bool JuiceMade;
	private int n;
	private int Fadein = 1;
	private int val;
	private int Fadeout;
	private float dist;
	private Vector3 pos;
	private Vector3 Machinepos;
	public Vector3[] objectpos;
	private GameObject tempobj;
	private string ObjName;


	void OnEnable()
	{
		panelpop.SetScale (1f, 1f, 1f);
		panelpop.SetActive (true);
		GlassImg.SetActive (false);
		juiceImg.SetActive (false);
		Fruits.EnableDrag (true);
		partItem.EnableDrag (true);
		Invoke ("handShow2", 0.5f);


	}
	void Start ()
	{ 
		Machinepos = Machine.transform.position;
		// objectpos needs at least three entries; DoneBtnClk puts Objects[0] to Objects[2] back at
		// these positions.
		objectpos [0] = Objects [0].transform.position;
		objectpos [1] = Objects [1].transform.position;
		objectpos [2] = Objects [2].transform.position;
		GlassImg.SetActive (false);
		juiceImg.SetActive (false);
		Fruits.EnableDrag (false);
		partItem.Active (false);
		partItem.EnableDrag (false);
		CommonManager.IsCharFreeze = true;
		if (IsOnStart) {
			MixItem.Active (false);
			// Making the chosen fruit the first part item means HandShow at curCount 0 points at
			// it.
			partItem[0]=Fruits[JuiceId];
			handShow2 ();
		}	
		// Runs after the disable above, so fruits end up draggable either way.
		FruitsEnable ();
		
	}	 
	void handShow2()
	{      
		int val1 = CQ.Order1 [1];
		int val2 = CQ.Order2 [1];
		// Order values 13 to 21 map to Fruits[0] to Fruits[8]; for example, 17 points the hand
		// from Fruits[4] to the mixer. Order1 wins, and no hand shows if neither value is in
		// range.
		if (val1 == 13 || val1 == 14 || val1 == 15 || val1 == 16 || val1 == 17 || val1 == 18 || val1 == 19 || val1 == 20 || val1 == 21) {
			Hand.arrowhandAnim (Fruits[val1-13],Mixer,1f);
		}else
			if (val2 == 13 || val2 == 14 || val2 == 15 || val2 == 16 || val2 == 17 || val2== 18 || val2 == 19 || val2 == 20 || val2== 21) {
			Hand.arrowhandAnim (Fruits[val2-13],Mixer,1f);		
		}
	}

	void FruitsEnable()
	{
		Fruits.EnableDrag (true);
	}
	void HandShow()
	{
		Hand.arrowhandAnim(partItem[curCount],Mixer,1);
		partItem[curCount].EnableDrag (true);		
	}
	
	public void BeginDrag (GameObject obj)
	{
		if (Hand != null) {
			Hand.HideHand();}
		CurObj.SetSprite (obj.GetSprite(), 100, true);
		// The name must parse as an integer; n indexes fruitPiece, juiceSprs and juiceColSprs and
		// later becomes finalJuiceID.
		n = int.Parse (obj.name.ToString ());
	}
	public void OnDrag ()
	{
		CurObj.getMousePosition ();
	}

	
	public void EndDrag ()
	{
		dist = CurObj.getDistance(Mixer);
		print(dist);
		if (dist <3f) {	
			CurObj.SetActive (false);
			MixItem [curCount].SetActive (true);
			MixItem [curCount].SetSprite (fruitPiece [n], 100, true);			
			Fruits.EnableDrag (false);
			curCount++;
			SettingsManager.Instance.DropSnd();
			// Uses the incremented curCount, so filling slot 0 pops partItem[1]; partItem needs
			// one entry beyond the last filled slot.
			partItem[curCount].popUp(0,1,1);
			Invoke("HandShow",1f);
			
		} else {
			// A miss only hides CurObj; the original fruit never moved.
			CurObj.SetActive (false);		
		}
	}
	
	public void MilkBeginDrag (GameObject obj)
	{ 
		if (Hand != null) {
			Hand.HideHand ();}

		tempobj = obj;
		pos = tempobj.transform.position;
		val = int.Parse (obj.name);
	}
	
	public void onDragMilk ()
	{
		if (Hand != null) {
			Hand.HideHand ();}
		tempobj.getMousePosition ();
	}
	public void MilkEndDrag ()
	{ 
		dist = tempobj.getDistance(Mixer);
		if (dist <3f) {		
			// Below three filled slots the item fades into MixItem[curCount] and MixerObj runs
			// after AnimTime[val]; from three on, only the object named 5 shows MixItem[5] and
			// points the arrow at the mix button.
			if (curCount < 3) {
				tempobj.SetActive (false);
				MixItem [val].SetActive (true);
				MixItem [curCount].FadeTo (0,1,AnimTime[val]);
				Invoke("MixerObj",AnimTime[val]);
			}
			else {
				tempobj.SetActive (false);
				if (tempobj.name == "5") {			
					MixItem [5].SetActive (true);
					Arrow.SetPositionAndVisible (btn, true);			
				}
			}
		}
		else
		{ 
			tempobj.transform.position = pos;}

	}
	void MixerObj()
	{

		curCount++;
		MixItem [val].SetActive (false);
		partItem[curCount].popUp(0,1,1);
		Invoke("HandShow",1f);
	}

	
	public void buttonClik ()
	{
		btn.EnableDrag(false);
		SettingsManager.Instance.BtnClickSnd ();
		IsMixStart = true;
		GetMachineCount1();
	}
	void Update ()
	{
		if (IsMixStart) {
			// The offset is added to the current x each frame rather than to a fixed centre, so
			// the machine drifts; GetMachineCount restores Machinepos when mixing ends.
			Machine.SetPosition(Machine.GetPosition().x + 0.2f * Mathf.Sin(150 * Time.time), Machine.GetPosition().y, Machine.GetPosition().z);
			// One count per frame while mixing; 100 counts end the mix.
			GetMachineCount();
		}			
	}
	void GetMachineCount()
	{
		juiceCount++;
		// Counting from 0, juiceCount reaches 101 on the 101st frame after the click.
		if (juiceCount > 100 )
		{
			
			curCount = 6;
			IsMixStart = false;
			Machine.transform.position = Machinepos;
			DoneBtn.SetActive (true);			
		}
	}
	public void DoneBtnClk()
	{
		CommonManager.finalJuiceID = n;
		CommonManager.IsJuiceMade = true;
		CommonManager.IsNoodlesMade = false;
		DoneBtn.SetActive (false);
		nextBtn.SetActive (true);
		JuiceId = 0;
		curCount = 0;
		juiceCount = 0;
		AnimImg [1].SetScale (0.95f,1f,1f);
		Objects[0].transform.position = objectpos[0];
		Objects[1].transform.position = objectpos[1];
		Objects[2].transform.position = objectpos[2];
		for (int i=0; i<MixItem.Length; i++) {
			MixItem [i].SetActive (false);
		}
		panelpop.popUp (1, 0, 1);
		GlassImg.popUp (0,1,2);

	}

	void GetMachineCount1()
	{
		// n comes from the last fruit BeginDrag, so the juice sprites follow the last fruit
		// dragged.
		juiceImg.SetSprite (juiceSprs [n], 100, true);			
		JuiceCol.SetSprite (juiceColSprs[n], 100, true);
		juiceImg.FadeTo (0, 1, 3);
		// Only the first three MixItem slots fade out.
		for (int ii=0; ii<3; ii++) {
				MixItem [ii].FadeTo (1, 0, 3);
			}
	}

	public void PanelReset()
	{
		print ("Scalingggggggggggggggggggg");
		panelpop.popUp (0,1,0.1f);
		panelpop.SetScale(1);
	}
}	
