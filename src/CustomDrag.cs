/*
 * Makes a UI object draggable. At drag start it saves its parent, sibling index and world
 * position, moves it under "Canvas" so it draws on top, and writes itself and ids parsed from its
 * name into the shared CustomDragHandler. While dragging it follows the mouse. When the drag ends
 * it fires EndDrag and then glides back to where it was saved. Each UnityEvent fires only when it
 * has listeners set in the Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class CustomDrag : EventTrigger
{
    [Header("On Begin Drag Event")]
    public UnityEvent BeginDrag;
    [Header("On Drag Event")]
    public UnityEvent Drag;
    [Header("On End Drag Event")]
    public UnityEvent EndDrag;

    int tempIndx;
    GameObject tempParent;
    Vector3 Pos;

    CustomDragHandler custom;
	private void Start()
	{
        // A scene object named exactly "CustomDragHandler" must exist. Without it, custom stays
        // null and OnBeginDrag throws.
        custom = GameObject.Find("CustomDragHandler").GetComponent<CustomDragHandler>();
	}

	bool isResetPos = true;
	public override void OnBeginDrag(PointerEventData data)
    {
		tempParent = this.transform.parent.gameObject;
        tempIndx = this.transform.GetSiblingIndex();
        Pos = gameObject.GetPosition();
		// Being the last child of the Canvas keeps the dragged object in front of its siblings.
		this.transform.SetParent(GameObject.Find("Canvas").transform);
		this.transform.SetAsLastSibling();
        custom.curObj = gameObject;
		if (gameObject.name.Contains("-"))
		{
			// With "12-3-card", curDragID is 12 and GroupID is 3. A part that does not parse
			// leaves the handler's previous value in place.
			string[] tempAry = gameObject.name.Split('-');
			if(tempAry.Length<2)
			{
				int iTemp;
				if(int.TryParse(tempAry[0], out iTemp))
				{
					custom.curDragID = iTemp;
				}
			}
			else if(tempAry.Length>=2)
			{
				int iTemp;
				if (int.TryParse(tempAry[0], out iTemp))
				{
					custom.curDragID = iTemp;
				}
				int jTemp;
				if(int.TryParse(tempAry[1],out jTemp))
				{
					custom.GroupID = jTemp;
				}
			}
		}
		else
		{
			int iTemp;
			if (int.TryParse(gameObject.name, out iTemp))
            {
                custom.curDragID = iTemp;
            }
		}

        if (BeginDrag.GetPersistentEventCount() > 0)
            BeginDrag.Invoke();
    }

    public override void OnDrag(PointerEventData data)
    {
        gameObject.getMousePosition(); // Drag
        
        if (Drag.GetPersistentEventCount() > 0)
            Drag.Invoke();
    }

    public override void OnEndDrag(PointerEventData data)
    {
        if (EndDrag.GetPersistentEventCount() > 0)
            EndDrag.Invoke();

        // The restore runs after the EndDrag listeners, so they still see the object under the
        // Canvas at the drop point.
        if (isResetPos)
        {
            transform.SetParent(tempParent.transform);
            transform.SetSiblingIndex(tempIndx);
            gameObject.resetObjPos(Pos);
        }
    }

    public override void OnPointerClick(PointerEventData data)
    {

    }
}
