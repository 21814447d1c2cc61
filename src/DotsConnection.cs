/*
 * Runs a two-stage picture activity. The player first drags the dot numbered HitId onto the dot
 * numbered HitId + 1, which extends a LineRenderer one segment at a time. When the last dot is
 * reached, CheckEnd hides the dots and line and shows a colouring canvas. In that canvas
 * BeginDrag, OnDrag and EndDrag move a brush and tint any part it is dropped near. Start picks one
 * of five dot and part sets from CommonManager.DotGameId. conditioncheck raises OnComplete once
 * every part has been painted.
 */
using UnityEngine;
using UnityEngine.Events;

public class DotsConnection : MonoBehaviour
{
    /// <summary>
    /// 1-based number of the dot the line currently ends at; a drag must start on this dot and
    /// reach dot HitId + 1.
    /// </summary>
    public int HitId = 1;
    public GameObject[] Images;
    public GameObject[] Dots;
    public GameObject[] Dotsname;
    public GameObject[] parts;
    public GameObject[] ColorImgs;
    public GameObject[] Dots1, Dotsname1;
    public GameObject[] Dots2, Dotsname2;
    public GameObject[] Dots3, Dotsname3;
    public GameObject[] Dots4, Dotsname4;
    public GameObject[] Dots5, Dotsname5;
    public GameObject[] Lineobj;
    public GameObject[] parts1;
    public GameObject[] parts2;
    public GameObject[] parts3;
    public GameObject[] parts4;
    public GameObject[] parts5;
    public GameObject CanvasObj;
    public GameObject Runobj;
    public GameObject hitpos, Bg, CanBg;
    public Sprite[] brushColSprs;
    public Sprite[] BgSprs;
    public Color[] setColor;
    /// <summary>
    /// curObj is the dot being dragged, and pos is where it started so it can snap back on release.
    /// </summary>
    GameObject curObj;
    GameObject FirstPoint;
    Vector3 pos;
    float dist;

    public LineRenderer Line;

    bool IsDraging;

    public int colorval, imgId;

    public int[] checkArr;

    public UnityEvent OnComplete;

    // Start is called before the first frame update
    void Start()
    {
         // Values 0 to 4 choose a set below; any other value leaves Dots, Dotsname, parts and
         // checkArr as assigned in the inspector.
         imgId = CommonManager.DotGameId;

        for (int i = 0; i < Images.Length; i++)
        {
            if(i== imgId)
            {
                Images[imgId].SetActive(true);
            }
            else
            {
                Images[i].SetActive(false);
            }
           
        }
        if (imgId==0)
        {
            Dots = Dots1;
            Dotsname = Dotsname1;
            parts = parts1;
            // One slot per part, 0 until EndDrag paints that part.
            checkArr = new int[parts.Length];
        }
        else
        if (imgId == 1)
        {
            Dots = Dots2;
            Dotsname = Dotsname2;
            parts = parts2;
            checkArr = new int[parts.Length];
        }
        else
        if (imgId == 2)
        {
            Dots = Dots3;
            Dotsname = Dotsname3;
            parts = parts3;
            checkArr = new int[parts.Length];
        }
        else
        if (imgId == 3)
        {
            Dots = Dots4;
            Dotsname = Dotsname4;
            parts = parts4;
            checkArr = new int[parts.Length];
        }
        else
        if (imgId == 4)
        {
            Dots = Dots5;
            Dotsname = Dotsname5;
            parts = parts5;
            checkArr = new int[parts.Length];
        }

        Line.sortingOrder = 50;
        for (int i = 0; i < Dots.Length; i++)
        {
            // Renaming gives every dot and its label the names "1" to "n", so int.Parse on a
            // collider name yields its order; Dotsname must be at least as long as Dots.
            Dots[i].name = (i + 1).ToString();
            Dotsname[i].name = (i + 1).ToString();
        }
        Bg.GetComponent<SpriteRenderer>().sprite = BgSprs[imgId];
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            // Every 2D collider under the pointer must have an integer name, because int.Parse
            // throws on any other.
            if (hit.collider != null && int.Parse(hit.collider.name) == HitId)
            {
                IsDraging = true;
                pos = hit.collider.transform.position;
                curObj = hit.collider.gameObject;
            }
        }
        if (Input.GetMouseButton(0) && IsDraging)
        {
            if (curObj != null)
            {
                Vector3 curPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Keeps the dragged dot on the z = 0 plane instead of the camera's depth.
                curPosition.z = 0;
                curObj.transform.position = curPosition;
            }


            // A zero direction makes RaycastAll return every collider at the pointer, normally the
            // dragged dot and whatever it sits over.
            RaycastHit2D[] hitall = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hitall.Length > 1)
            {
                // Orders the first two hits by number so hitall[1] is the higher; names "4" and
                // "3" become 3 then 4.
                if (int.Parse(hitall[0].collider.name) > int.Parse(hitall[1].collider.name))
                {
                    RaycastHit2D temp = hitall[0];
                    hitall[0] = hitall[1];
                    hitall[1] = temp;
                }
                print("Names--->" + hitall[0].collider.name + "        " + hitall[1].collider.name);
                // A join counts only when the higher of the two hits is the next dot; with HitId
                // 2, dot 2 dropped over dot 3 qualifies.
                if (hitall[0].collider != null && int.Parse(hitall[1].collider.name) == HitId + 1)
                {
                    print("Hittt" + HitId);
                    Line.positionCount++;
                    Line.SetPosition(HitId - 1, Dots[HitId - 1].GetPosition());
                    HitId++;
                    // With HitId 1, positions 0 and 1 get dots 1 and 2 and HitId becomes 2, so
                    // each join adds one segment.
                    Line.SetPosition(HitId - 1, Dots[HitId - 1].GetPosition());
                    CheckEnd();
                }

            }

        }

        if (Input.GetMouseButtonUp(0) && IsDraging)
        {
            RaycastHit2D[] hitall = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hitall.Length > 1)
            {
                if (int.Parse(hitall[0].collider.name) > int.Parse(hitall[1].collider.name))
                {
                    RaycastHit2D temp = hitall[0];
                    hitall[0] = hitall[1];
                    hitall[1] = temp;
                }
                print("Names--->" + hitall[0].collider.name + "        " + hitall[1].collider.name);
                if (hitall[0].collider != null && int.Parse(hitall[1].collider.name) == HitId + 1)
                {
                    print("Hittt" + HitId);
                    Line.positionCount++;
                    Line.SetPosition(HitId - 1, Dots[HitId - 1].GetPosition());
                    HitId++;
                    Line.SetPosition(HitId - 1, Dots[HitId - 1].GetPosition());
                    // After a join on release, the collider of the label just left is switched off
                    // so it cannot be hit again.
                    if (Dotsname[HitId - 2].GetComponent<CircleCollider2D>() != null)
                    {
                        Dotsname[HitId - 2].GetComponent<CircleCollider2D>().enabled = false;
                    }
                    CheckEnd();
                }
            }
            if (curObj != null)
            {
                if (IsDraging)
                {
                    // The dragged dot goes back to where the drag began.
                    curObj.transform.position = pos;
                }
                curObj = null;
                IsDraging = false;
            }
        }
    }
    void CheckEnd()
    {
        // The line is done when HitId reaches the dot count; six dots finish after five joins,
        // when HitId goes from 1 to 6.
        if (HitId == Dots.Length)
        {
            for (int i = 0; i < Dotsname.Length; i++)
            {
                // Unlike the release handler, this needs a CircleCollider2D on every label.
                Dotsname[i].GetComponent<CircleCollider2D>().enabled = false;
            }
            Line.gameObject.SetActive(false);
            Lineobj[imgId].SetActive(false);
             CanvasObj.SetActive(true);
            ColorImgs[imgId].SetActive(true);
            Bg.SetActive(false);
            CanBg.SetSprite(BgSprs[imgId],100,true);

        }

    }
    public void BeginDrag(GameObject Obj)
    {
        // The brush button's name is a colour index shared by brushColSprs and setColor, so both
        // arrays need the same order.
        colorval = int.Parse(Obj.name);
        Runobj.SetSprite(brushColSprs[colorval], 100, true);
    }

    public void OnDrag()
    {
        Runobj.getMousePosition();
    }

    public void EndDrag()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            // Every part within distance 1 of hitpos is painted, so one drop can colour several
            // parts, and repainting a part does not count it twice.
            dist = hitpos.getDistance(parts[i]);
            if (dist < 1)
            {
                Runobj.SetActive(false);
                parts[i].GetComponent<UnityEngine.UI.Image>().color = setColor[colorval];
                checkArr[i] = 1;
            }
        }
        conditioncheck();
        Runobj.SetActive(false);
    }

    void conditioncheck()
    {
        int totalcntr = 0;
        for (int i = 0; i < checkArr.Length; i++)
        {
            if (checkArr[i] == 1)
            {
                totalcntr++;
            }
        }

        // Once every slot is 1 this passes on each later drop as well, invoking OnComplete again;
        // an empty parts array passes on the first drop.
        if (totalcntr >= checkArr.Length)
        {
           
            OnComplete.Invoke();

        }
    }
}
