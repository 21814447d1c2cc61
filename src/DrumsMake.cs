/*
 * Runs a staged drum-making sequence driven by drag and click events: a sheet or machine slides
 * in, each tool in turn is hinted, dragged and dropped, and brush strokes or tool drags raise a
 * sheet's alpha alongside a progress bar. ToolId walks the parallel Tool, AnimTool, LineAnim,
 * Animtime and Sheets arrays, val walks sheetsprs, and curId stays 5 for the last stage. The flags
 * Firstpart, SecPart, Thirdpart and isFourthpart, set by sheetClick, MachineChane and DrumClk,
 * decide which drop rule EndDrag applies, and Invoke delays chain the steps.
 */
using UnityEngine;
using UnityEngine.UI;


public class DrumsMake : MonoBehaviour {

    public GameObject Sheet,Hand,Arrow,curObj,loader,Bar,Runobj,nextBtn,Machine,Nextbtn1,outerparent,Nextbtn2;
    public GameObject[] movepos, Sheets,Tool,AnimTool,LineAnim;
    public Sprite[] sheetsprs;
    Vector3 pos;
    public bool defaultstart;
    float dist,scaleval;
    public bool IsStartTool, IsBrushVar,Ismachinevar;
    public int ToolId;
    int curId = 5;
    public float[] Animtime;
    public Transform dragParent;
    int val;
    bool Firstpart, SecPart, Thirdpart,isFourthpart;
    // Use this for initialization
    void Start () {
        if (defaultstart)
        {
            startTool();
            Sheets.EnableDrag(false);
        }
   
	}
    public void startTool()
    {
        if (!Ismachinevar)
            Sheet.moveTo(movepos[0], movepos[1], 1, gameObject, "showtool");
        else
        {
            // The machine stage starts at ToolId 3, so Tool, AnimTool and Sheets need entries from
            // index 3 on.
            ToolId = 3;
            Machine.SetActive(true);
            Machine.moveTo(movepos[0], movepos[1], 1, gameObject, "showtool");
        }
    }
	
    public void showtool()
    {
        if (!IsStartTool)
        {
            Tool[ToolId].SetActive(true);
            Hand.arrowhandAnim(Tool[ToolId], Sheet, 1);
        }

    }
    public void BeginDrag(GameObject obj)
    {
        Hand.HideHand();
        curObj = obj;
       // pos is where the drag began; EndDrag and brushEndDrag put curObj back there after every
       // drop.
       pos= curObj.transform.position;
       if (curObj.name == "Brush")
        {
            // A brush is dragged through Runobj, which takes the brush sprite while the brush
            // itself is set to alpha 0; EndDrag restores the brush alpha.
            IsBrushVar = true;
            Runobj.SetSprite(curObj.GetSprite());
            curObj.setAlpha(0);
            Runobj.transform.localScale = Vector3.one;
            Runobj.transform.localPosition = Vector3.zero;
        }
    }

    public void BrushOnDrag()
    {
        if (curObj.name == "Brush")
        {
            Runobj.getMousePosition();
            float dist = Runobj.getDistance(Sheet);
            // Each drag call within 1 unit of Sheet adds 0.05 alpha to Sheets[ToolId] and mirrors
            // it in Bar's x scale; starting from 0 that takes 20 calls.
            if (dist < 1f)
            {
                Sheets[ToolId].setAlpha(Sheets[ToolId].getAlpha() + 0.05f);
                loader.SetActive(true);
                scaleval = Sheets[ToolId].getAlpha();
                Bar.transform.localScale = new Vector3(scaleval, 1, 1);
            }
            if (Sheets[ToolId].getAlpha() == 1)
            {
                loader.SetActive(false);
                Tool[ToolId].SetActive(false);
                Runobj.SetActive(false);
                Sheets[ToolId - 1].SetActive(false);
                Sheets[ToolId].SetActive(true);
                Sheets[ToolId].EnableDrag(true);
                Arrow.SetPositionAndVisible(Sheets[ToolId], true);
                // val 3 makes sheetClick start at sheetsprs[3]; it stops at val 7, so four clicks
                // finish the sheet.
                val = 3;
            }

        }
    }

    public void onDrag()
    {
       curObj.getMousePosition();
      // Only tools named 5 or 7 fill the next sheet, Sheets[ToolId + 1], and only while held
      // within 1 unit of Sheets[ToolId].
      if (curObj.name == "5" || curObj.name == "7")
      {
          float dist = curObj.getDistance(Sheets[ToolId]);
            if (dist < 1f)
            {
                Sheets[ToolId + 1].setAlpha(Sheets[ToolId + 1].getAlpha() + 0.05f);
                loader.SetActive(true);
                scaleval = Sheets[ToolId + 1].getAlpha();
                Bar.transform.localScale = new Vector3(scaleval, 1, 1);
            }
            if (Sheets[ToolId + 1].getAlpha() == 1)
            {
                loader.SetActive(false);
                curObj.SetActive(false);
                // ToolId moves on before the name check, so tool 5 hands over to the next tool
                // while tool 7 opens the curId stage.
                ToolId++;

                if (curObj.name == "5")
                {
                    showtool();
                }
                else
                {
                    print("ToolId----->"+val);
                    DrumClk();
                    Arrow.SetPositionAndVisible(Sheets[curId],true);
                }
            }
        }
    }
    public void EndDrag()
    {
        if (!Firstpart)
        {
            if (!IsBrushVar)
            {
                dist = curObj.getDistance(Sheet);
                print(dist);
                // A non-brush tool dropped within 5 units plays AnimTool and LineAnim for ToolId,
                // and NextTool runs after Animtime[ToolId] seconds.
                if (dist < 5 && AnimTool.Length > 0)
                {
                    curObj.SetActive(false);
                    AnimTool[ToolId].SetActive(true);
                    LineAnim[ToolId].SetActive(true);
                    Invoke("NextTool", Animtime[ToolId]);
                }
            }
            if (!Ismachinevar&&IsBrushVar)
            {
                curObj.setAlpha(1);
                Runobj.SetActive(false);
            }
                

        }
        // Machine stage: a drop within 2 units of Machine shows the tool animation and lets
        // Machine be clicked through Machineclik.
        if (SecPart && !Thirdpart&&Ismachinevar)
        {
            dist = curObj.getDistance(Machine);
            if (dist < 2f)
            {
                curObj.SetActive(false);
                AnimTool[ToolId].SetActive(true);
                Machine.EnableDrag(true);
                Arrow.SetPositionAndVisible(Machine,true);
            }
        }
        if (Thirdpart && !isFourthpart)
        {
            dist = curObj.getDistance(Sheets[ToolId]);
            if (dist < 2f)
            {
                curObj.SetActive(false);
                // Each drop here shows sheetsprs[val + 1] and advances both ToolId and val; after
                // MachineChane leaves val at 8, the first drop uses sheetsprs[9].
                Sheets[ToolId].SetSprite(sheetsprs[val + 1]);
               
                ToolId++;
                val++;
                print("ToolId------>" + ToolId);
                showtool();
            }
        }
        if (isFourthpart)
        {
            dist = curObj.getDistance(Sheets[curId]);
            print(dist);
            if (dist < 5 && AnimTool.Length > 0)
            {
                curObj.SetActive(false);
                AnimTool[curId].SetActive(true);
                LineAnim[curId].SetActive(true);
                Invoke("NextTool1", Animtime[curId]);
            }
        }
        curObj.transform.position = pos;
    }
    public void brushEndDrag()
    {
        curObj.transform.position = pos;
    }
    void NextTool()
    {
        AnimTool[ToolId].SetActive(false);
        if (ToolId == 1)
        {
            Sheet.SetSprite(sheetsprs[ToolId]);
            LineAnim[ToolId].SetActive(false);
        }
        ToolId++;
        showtool();
    }
    void NextTool1()
    {
        AnimTool[curId].SetActive(false);
    }
    public void sheetClick()
    {
        print("val--->"+ToolId);
        Arrow.SetActive(false);
        Sheets[ToolId].SetSprite(sheetsprs[val]);
        Sheets[ToolId].EnableDrag(false);
        val++;
        // Below 7 the sheet is re-armed 1.5 seconds later; at 7 it stays locked and the flags move
        // EndDrag on to the machine stage.
        if (val < 7)
        {
            Invoke("ArrowShow", 1.5f);
        }
        else
        {
            Sheets[ToolId].EnableDrag(false);
            nextBtn.SetActive(true);
            Firstpart = true;
            SecPart = true;
            Ismachinevar = true;
        }
    }
   void ArrowShow()
    {
        
        Sheets[ToolId].EnableDrag(true);
        Arrow.SetPositionAndVisible(Sheets[ToolId],true);

     }

    public void Machineclik()
    {
        Arrow.SetActive(false);
        Machine.EnableDrag(false);
        // Shows sheetsprs[val] now and sheetsprs[val + 1] half a second later in MachineChane,
        // which leaves val one higher.
        Machine.SetSprite(sheetsprs[val]);
        AnimTool[ToolId].SetActive(false);
        ToolId++;
        AnimTool[ToolId].SetActive(true);
        
        Invoke("MachineChane",0.5f);
    }
    void MachineChane()
    {
        val++;
        Machine.SetSprite(sheetsprs[val]);
        Nextbtn1.SetActive(true);
        Thirdpart = true;
    }
    public void RoundClik()
    {
        Sheets[curId-1].SetActive(false);
        Arrow.SetActive(false);
        val++;
        Sheets[curId].SetSprite(sheetsprs[val]);
        // Each click lowers Sheets[curId + 1] by 0.25 alpha; from 1 the fourth click reaches 0,
        // locks Sheets[curId] and shows Nextbtn2.
        Sheets[curId+1].setAlpha(Sheets[curId + 1].getAlpha() - 0.25f);
        if (Sheets[curId+1].getAlpha() == 0)
        {
            Sheets[curId].EnableDrag(false);
            Nextbtn2.SetActive(true);
        }
        else
        {
            Arrow.SetActive(true);
        }
           
    }
    void DrumClk()
    {
        Sheets[curId].EnableDrag(true);
        isFourthpart = true;
    }

}
