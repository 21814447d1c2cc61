/*
 * Runs a click-driven dot-to-dot and colouring activity. presetup picks one of five point, line
 * and part sets from CommonManager.DotGameId. It then enables only the next point to click. Each
 * correct click reveals the line leading to that point and moves on, and after the last point
 * DoneBtn appears. ColorChange then swaps in the colouring picture, where a dragged brush paints
 * parts, and conditioncheck shows FinalDoneBtn once all parts are painted.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DotsJoin : MonoBehaviour
{
    /// <summary>
    /// Index of the point to click next; it starts at 1 because point 0 is the start, and
    /// Lines[LineId - 1] joins point LineId - 1 to point LineId.
    /// </summary>
    public int LineId = 1;
    public GameObject[] Points;
    public GameObject[] Lines;
    public GameObject[] DotImg;
    public GameObject[] ColorImg;
    public GameObject[] parts;
    public GameObject[] Points1, Points2, Points3, Points4, Points5;
    public GameObject[] parts1, parts2, parts3, parts4, parts5;
    public GameObject[] Lines1,Lines2,Lines3,Lines4,Lines5;
    public GameObject DoneBtn, ColorPanel;
    public GameObject hitpos;
    public GameObject Runobj;
    public GameObject FinalDoneBtn, Bg;
    public int CurId;
    public Sprite ClickSprs, FinalSprs;
    public Sprite[] brushColSprs,BgSprs;
    public Color[] setColor;
    public int[] checkArr;
    int colorval;
    float dist;
    // Start is called before the first frame update
    void Start()
    {
        presetup();
    }

    void presetup()
    {
         CurId = CommonManager.DotGameId;
        // DotImg and BgSprs are indexed before any range check, so both need an entry for every id
        // that can arrive.
        DotImg[CurId].SetActive(true);
        ColorPanel.SetActive(false);
        Bg.SetSprite(BgSprs[CurId], 100, true);
        if(CurId==0)
        {
            Points = Points1;
            parts = parts1;
            Lines =Lines1;
            checkArr = new int[parts.Length];
        }

        if (CurId == 1)
        {
            Points = Points2;
            parts = parts2;
            Lines = Lines2;
            checkArr = new int[parts.Length];
        }
        if (CurId == 2)
        {
            Points = Points3;
            parts = parts3;
            Lines = Lines3;
            checkArr = new int[parts.Length];
        }

        if (CurId == 3)
        {
            Points = Points4;
            parts = parts4;
            Lines = Lines4;
            checkArr = new int[parts.Length];
        }
        if (CurId == 4)
        {
            Points = Points5;
            parts = parts5;
            Lines = Lines5;
            checkArr = new int[parts.Length];
        }

        
        Points.EnableDrag(false);
        Lines.Active(false);
        for (int i = 0; i < Points.Length; i++)
        {
            // Names "0" to "n-1" let DotsClk parse a clicked point's name as its index, unlike the
            // 1-based names in DotsConnection.
            Points[i].name = i.ToString();

        }
        OnStartPoint();
    }
    void OnStartPoint()
    {
        // With five points, lines appear on clicks of points 1 to 4, and DoneBtn shows after the
        // fourth.
        if (LineId < Points.Length)
        {
            Points[LineId].EnableDrag(true);
            Points[LineId].SetSprite(ClickSprs, 100, true);
            Points[LineId].GetComponent<Animator>().enabled = true;
        }
        else
        {
            DoneBtn.SetActive(true);
        }

    }

    public void DotsClk(GameObject obj)
    {
        obj.EnableDrag(false);
        int Val = int.Parse(obj.name.ToString());
        print("Vall--->" + Val);
        SettingsManager.Instance.BtnClickSnd();
        // Any other index only plays the sound and disables drag on the clicked object, without
        // advancing.
        if (Val == LineId)
        {
            // Stops the hint animation and shows the finished sprite before the line is revealed.
            Points[LineId].GetComponent<Animator>().enabled = false;
            Points[LineId].SetSprite(FinalSprs, 100, true);
            Lines[LineId - 1].SetActive(true);
            LineId++;
            OnStartPoint();
            
        }
    }

    public void ColorChange()
    {
        // Hides the dot picture and shows the colouring picture and palette for the same CurId.
        DoneBtn.SetActive(false);
        DotImg[CurId].SetActive(false);
        ColorImg[CurId].SetActive(true);
        ColorPanel.SetActive((true));
    }
    public void BeginDrag(GameObject Obj)
    {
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
            // Parts within distance 1 of hitpos take the chosen colour and are marked in checkArr.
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

        // Since checkArr has one slot per part, the count equals parts.Length only when every part
        // has been painted.
        if (totalcntr == parts.Length)
        {
            print("Over");
            ColorPanel.SetActive(false);
            FinalDoneBtn.SetActive(true);

        }
    }
}
