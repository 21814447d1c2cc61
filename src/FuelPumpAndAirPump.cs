/*
 * Drives a three-stage refuelling task in which count is the stage: two tyre air fills, then fuel.
 * Each stage slides Props[count] in and shows a hint arrow after one second. Dropping the right
 * prop near its target starts a chain of timed Invoke calls. For the tyres the chain ends in
 * StopAnim or StopAnim1, which raise count and start the next stage. For fuel it ends in
 * checkLoader, which shows the done button.
 */
using UnityEngine;

public class fuelPumpAndAirPump : MonoBehaviour
{
    public GameObject[] Props, TyreSet;
    public GameObject FuelAnim, fulefullingAnim, fuelHit,loader,Bar,donebtn;
    public GameObject StartPos, EndPos;
    public GameObject[] AirFillAnim, TyreAnim, tempArrw;
    public GameObject curobj;
    public int curdragId, count;
    private Vector3 Pos;
    public float hitVal, FadeVal;
    void Start()
    {
        IntLevel(0);

    }
    void IntLevel(int a)
    {
        // Slides the prop from its own position to EndPos over one second. The first prop is not
        // made draggable here, unlike props 1 and 2.
        Props[a].moveTo(Props[a], EndPos, 1f);
        if (a == 0)
        {
            Invoke("AirArrow", 1);
        }
        else if (a == 1)
        {
            Invoke("AirArrow2", 1);
			Props [a].EnableDrag (true);
        }
        else if (a == 2)
        {
            Invoke("AirArrow3", 1);
			Props [a].EnableDrag (true);

			
        }
    }
    void AirArrow()
    {
        tempArrw[0].SetActive(true);  
             

    }
    void AirArrow2()
    {
        tempArrw[1].SetActive(true);
    }
    void AirArrow3()
    {
        tempArrw[2].SetActive(true);
    }
    void temp()
    {
        // Runs 1.683 s after the air animation starts. StopAnim then follows 0.6 s later, so about
        // 2.28 s pass between a successful drop and the next prop.
        TyreAnim[0].Play("T1", true);
        TyreSet[0].SetActive(false);
        Invoke("StopAnim", .6f);
    }
    void temp0()
    {
        TyreAnim[1].Play("t0", true);
        TyreSet[1].SetActive(false);
        Invoke("StopAnim1", .6f);
    }
    void temp1()
    {
        loader.SetActive(true);
        // Grows the loader bar to full scale over three seconds. checkLoader is timed to run when
        // that tween should be done.
        Bar.scaleTo(1f, 1f, 1f, 3f);
        Invoke("checkLoader", 3f);
    }

    void checkLoader()
    {
        print("hello");
        print(Bar.GetScale().x);
        // Only a bar that has grown at all hides the loader and fuel animation and shows the done
        // button.
        if (Bar.GetScale().x > 0f)
        {
            loader.SetActive(false);
            fulefullingAnim.SetActive(false);
            donebtn.SetActive(true);
        }
    }
    void StopAnim()
    {
        AirFillAnim[0].SetActive(false);
        count++;
        // Raises the stage before showing the next prop, so the first tyre moves the game from
        // stage 0 to stage 1.
        Props[count].SetActive(true);
        IntLevel(count);
    }
    void StopAnim1()
    {
        AirFillAnim[1].SetActive(false);
        count++;
        Props[count].SetActive(true);
        IntLevel(count);
    }
    void FillAnimAction(int a)
    {
        if (a == 0)
        {
            AirFillAnim[a].SetActive(true);
            AirFillAnim[a].Play("Air0", true);
            Invoke("temp", 1.683f);
        }
        else if (a == 1)
        {
            AirFillAnim[a].SetActive(true);
            AirFillAnim[a].Play("Air1", true);
            Invoke("temp0",  1.683f);
        }
        else if (a == 2)
        {
            fulefullingAnim.SetActive(true);
            fulefullingAnim.Play("fuelAnim",true);
            Invoke("temp1",  1.683f);
        }
        print(count);
    }

    public void BeginDrag(GameObject obj)
    {
        for(int i = 0; i < tempArrw.Length; i++)
        {
            tempArrw[i].SetActive(false);
        }
        curobj = obj;
        // The drag id is the text after the first '-' in the object's name. A name without '-' or
        // with a non-numeric part there throws.
        curdragId = int.Parse(curobj.name.Split('-')[1]);
        Pos = curobj.transform.position;
    }
    public void ondarg()
    {
        curobj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
    }
    public void EndDrag()
    {
        // Drag id 0 is the air tool and is checked against the tyre for the current stage within 3
        // units. Stage changes come later through Invoke, so one drop cannot pass both stage
        // checks.
        if (curdragId == 0)
        {
            if (count == 0)
            {
                float d = Vector3.Distance(curobj.transform.position, TyreSet[count].transform.position);
                if (d < 3)
                {
                    curobj.SetActive(false);
                    print("Animation_WillStart");
                    FillAnimAction(count);
                }
            }
            if (count == 1)
            {
                float d = Vector3.Distance(curobj.transform.position, TyreSet[count].transform.position);
                if (d < 3)
                {
                    curobj.SetActive(false);
                    print("Animation2_WillStart");

                    FillAnimAction(count);
                }
            }
        }
        if (curdragId == 1)
        {
            // Drag id 1 is the fuel nozzle, which accepts a drop within 4 units of fuelHit.
            float d1 = Vector3.Distance(curobj.transform.position, fuelHit.transform.position);
            if (d1 < 4)
            {
                curobj.SetActive(false);
                FillAnimAction(count);
            }
        }
        // Every drop returns the dragged object to where the drag began. A successful drop has
        // already hidden it.
        curobj.transform.position = Pos;
    }

}
