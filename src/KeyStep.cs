/*
 * Drives a two-part repair step whose order depends on IsStart. With IsStart, RamoveDamage moves
 * Damageobj from movepos[0] to movepos[1] and PanelView opens the panel, and dropping the panel
 * piece on UnDamageobj raises onComplete. Without it, the panel drop comes first and re-enables
 * Damageobj, and RamoveDamage then sets ClickSprs and raises onComplete after 1.5 seconds.
 */
using UnityEngine;

public class KeyStep : MonoBehaviour
{
    public GameObject Arrow;
    public GameObject Hand;
    public GameObject Damageobj;
	public GameObject panel;
	public GameObject panelobj;
	public GameObject curObj;
	public GameObject UnDamageobj;
	public GameObject Arrow1;
	public Sprite DamageSprs ;
	public Sprite ClickSprs ;	
	public bool IsStart;
	public bool IspanelStart;
	public string LevelName;
	private Vector3 pos;
	public GameObject[] movepos;
	public UnityEngine.Events.UnityEvent onComplete;

	void Start()
	{		
		if(IsStart)
		{
			if (panel != null) {panel.SetActive(false);}
			
			Arrow.SetPositionAndVisible(Damageobj, true);
			}
        if(IspanelStart)
        {
            PanelView();
        }
	}
	public void RamoveDamage()
	{
		if (IsStart) {
			Arrow.SetActive (false);
			Damageobj.EnableDrag (false);		
			Damageobj.moveTo (movepos [0], movepos [1], 1f,gameObject,"PanelView");
		} else {
			UnDamageobj.SetSprite (ClickSprs, 100, true);
			Arrow1.SetActive (false);
			Invoke ("EndObj", 1.5f);
		}
	}
	void EndObj()
	{
		onComplete.Invoke ();
	}
    void PanelView()
    {
        panel.SetActive(true);
        panelobj.SetActive(true);
        panel.EnableDrag(true);
        panelobj.EnableDrag(true);
		Hand.arrowhandAnim (panelobj,UnDamageobj, 1f);	
    }
	public void BeginDrag(GameObject obj)
	{		
		Hand.HideHand ();
		curObj = obj;		
		pos = curObj.transform.position;		
	}
	
	public void onDrag(){
		curObj.getMousePosition ();
	}
	public void EndDrag()
	{
		float disBetween = curObj.getDistance(UnDamageobj);
		// Drops must land within 2 units of UnDamageobj; the dragged object is reset afterwards
		// either way.
		if(disBetween<2f)
		{
			
			if(IsStart){ 
			curObj.SetActive(false);
			UnDamageobj.SetActive(true);
			UnDamageobj.SetSprite(DamageSprs, 100, true);	
			panel.SetActive(false);
			onComplete.Invoke();}			
			else{
				
				UnDamageobj.SetSprite(DamageSprs, 100, true);
				// Re-enabling Damageobj lets the non-IsStart branch of RamoveDamage follow the
				// panel drop.
				Damageobj.EnableDrag(true);
                panel.SetActive(false);
			if(LevelName=="key")
			{Arrow1.SetActive(true);}
			}
			 	
		}	
		curObj.transform.position = pos;	 	
	}
	void Update() {			
		
			
	}
}
