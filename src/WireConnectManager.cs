/*
 * Runs a wire-connecting puzzle in which dragWire holds two endpoints per wire. Dropping one end
 * within distance 1 of its partner swaps that wire's half piece for its full one and locks both
 * ends. Every drop sends the dragged end back to where the drag began. Once the connected count
 * reaches half the endpoint count, the OnComplete event fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class WireConnectManager : MonoBehaviour {

    public GameObject hand;
    public GameObject[] dragWire;
    public GameObject[] wireHalf;
    public GameObject[] wireFull;
    public UnityEvent OnComplete;

    private int WireID;
    private int curDragID;
    private int wireCount, totalWire;
    private GameObject curObj;
    private Vector3 Pos;
    public bool isConnectOnStart = true;

    private float dist;

    void Start ()
    {
        if(isConnectOnStart == true)
        {
            EnableDragPoints();
	    }
    }

    void EnableDragPoints()
    {
        // Example: six endpoints give three wires. totalWire is set only here, so it stays 0 when
        // this never runs.
        totalWire = dragWire.Length / 2;

        dragWire.EnableDrag(true);

        if (hand != null)
        {
            hand.arrowhandAnim(dragWire[0], dragWire[1], 1);
        }
    }

    public void beginDragWirePoints(GameObject obj)
    {
        if (hand != null)
        {
            hand.HideHand();
        }

        // Names must be two integers joined by '-'. For example "3-1" gives drag ID 3 and wire 1,
        // and wire 1 then owns dragWire[2] and dragWire[3]. Other names throw in int.Parse or when
        // indexing the split.
        curDragID = int.Parse(obj.name.Split('-')[0]);
        WireID = int.Parse(obj.name.Split('-')[1]);

        curObj = obj;
        Pos = curObj.GetPosition();
    }

    public void dragWirePoints()
    {
        curObj.getMousePosition();
    }

    public void dropWirePoints()
    {
        int firstEndID  = WireID * 2;

        print(firstEndID);

        dist = dragWire[firstEndID].getDistance(dragWire[firstEndID + 1]);
        print(dist);

        if (dist < 1f)
        {
            wireHalf[WireID].SetActive(false);
            wireFull[WireID].SetActive(true);
            wireCount++;

            int targetID = WireID * 2;

            for(int i = targetID; i < targetID + 2; i++)
            {
                dragWire[i].EnableDrag(false);
            }
        }

        curObj.SetPosition(Pos);

        if (wireCount >= totalWire)
        {
            print("All Wires Connected Successfully");
            // GetPersistentEventCount counts only listeners set in the Inspector, so listeners
            // added only in code never fire here.
            if(OnComplete.GetPersistentEventCount() > 0)
            {
                OnComplete.Invoke();
            }
        }
    }
}
