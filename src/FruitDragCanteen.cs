/*
 * Runs a serving counter with two drag paths. On the first, loose food (cake, fried rice and
 * fruits) is dragged through the Runobj proxy onto the plate. EndDrag then shows the matching
 * plateFood slot and renames the plate "plate-<id>". Juice and noodles made elsewhere are put on
 * the plate by OnEnable and Start, based on CommonManager flags. On the second path, the plate is
 * dragged to a character, and PlateEndDrag asks charQ.CheckOrder whether that character ordered
 * the dish. A match clears the plate; otherwise a wrong-dish handler either bins the plate or
 * sends it back. Each drag id is parsed from the dragged object's name, and FoodOnPlate limits the
 * plate to one dish at a time.
 */
using UnityEngine;

public class FruitDragCanteen : MonoBehaviour
{
    public GameObject friedRice;
    public GameObject cake;
    public GameObject Waterbottle;
    public GameObject Plate;
    public GameObject Dustbin;
    public GameObject hand;
    public GameObject MixerBtn;
    public GameObject noodleBtn;
    public GameObject TemplatePos;

    /// <summary>
    /// These ids are written into the plate's name and read back by PlateBeginDrag, so they must
    /// differ from the ids used for cake, fried rice and fruits (2, 3 and 6 to 12).
    /// </summary>
    public int JuicetempId = 15;
    public int NoodlesTempId = 16;
    public CharacterQueue charQ;
    public GameObject[] fruits;
    public GameObject[] Charecters;
    public GameObject[] plateFood;
    public Sprite[] fruitSpr;
    public Sprite[] otherFood;
    public Sprite[] JuiceSpr;
    public Sprite[] NoodlesSpr;
    public GameObject curobj;
    public GameObject curplateObj;
    public GameObject Runobj;

    /// <summary>
    /// CurDragId is shared by both drag paths, and PlateBeginDrag overwrites it. A loose-food drag
    /// and a plate drag therefore must not overlap.
    /// </summary>
    public int CurDragId;
    public int FruitId;
    int finalId;
    int FinalNoodleID;

    public bool FoodOnPlate;

    /// <summary>
    /// Pos is where the loose item was when its drag began, and Pos2 is where the plate was; each
    /// drag path returns its object to its own saved position.
    /// </summary>
    Vector3 Pos;
    Vector3 Pos2;
    float lastCharacterDist;

    void OnEnable()
    {
        // finalId serves as both the JuiceSpr index and the order id checked for juice; for
        // example, a finalJuiceID of 2 gives 15. Likewise FinalNoodleID is FinalNoodlesID plus 1
        // (0 gives 1) and is used for both NoodlesSpr and CheckOrder.
        finalId = CommonManager.finalJuiceID + 13;
        FinalNoodleID = CommonManager.FinalNoodlesID + 1;
        print("PrefinalId------------------------>>" + FinalNoodleID);
        print("FinalNoodleID------------------->>" + CommonManager.FinalNoodlesID);
        // The plate starts out draggable only if juice or noodles are already on it. Loose food
        // enables dragging later, in EndDrag.
        if(CommonManager.IsJuiceMade || CommonManager.IsNoodlesMade)
        {
            Plate.EnableDrag(true);
        }
        else
        {
            Plate.EnableDrag(false);
        }
        setJuiceOnPlate();
        SetNoodlesOnPlate();
        
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start runs after OnEnable, so the juice or noodles made elsewhere are put back on the
        // plate after it is cleared.
        FoodOnPlate = false;
        plateFood.Active(false);
        setJuiceOnPlate();
        SetNoodlesOnPlate();
    }

    void setJuiceOnPlate()
    {
        if (CommonManager.IsJuiceMade)
        {
            print(CommonManager.IsJuiceMade);
            // If both juice and noodles are made, SetNoodlesOnPlate runs after this and its name
            // wins. The plate is then served as noodles, even though slots 3 and 4 are both shown.
            Plate.name = "plate-" + JuicetempId;
            plateFood[3].SetActive(true);
            FoodOnPlate = true;
            print("finalJuiceID" + finalId);
            // JuiceSpr must have more than finalId entries, for example at least 16 when finalId
            // is 15.
            plateFood[3].SetSprite(JuiceSpr[finalId]);
        }
    }

    void SetNoodlesOnPlate()
    {
        if (CommonManager.IsNoodlesMade)
        {
            Plate.name = "plate-" + NoodlesTempId;
            plateFood[4].SetActive(true);
            FoodOnPlate = true;
            print("finallllllllllNNNNNooodlesssssss" + FinalNoodleID);
            plateFood[4].SetSprite(NoodlesSpr[FinalNoodleID]);
           
        }
    }

    public void BeginDrag(GameObject obj)
    {
        charQ.Hand.HideHand();

        curobj = obj;
        // The id is the second piece of a split on '-', so an object named "fruit-7" gives 7. A
        // name without '-' or with a non-number after it throws here.
        CurDragId = int.Parse(curobj.name.Split('-')[1]);
        Pos = curobj.transform.position;
    }

    public void OndDrag()
    {
        // Id 0 shows otherFood[2], while cake and fried rice further down show otherFood[0] and
        // otherFood[1].
        if (CurDragId == 0)
        {
            Runobj.SetSprite(otherFood[2]);
            // The z of 100 sets the depth from the camera at which the pointer's screen position
            // is converted to a world point; every branch follows the pointer this way.
            Runobj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
        }
        else if (CurDragId == 6 || CurDragId == 7 || CurDragId == 8 || CurDragId == 9 || CurDragId == 10 || CurDragId == 11 || CurDragId == 12) // For Fruits sprite
        {
            Runobj.SetSprite(fruitSpr[CurDragId]);
            Runobj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
        }
        else if (CurDragId == 2) // For cake
        {

            Runobj.SetSprite(otherFood[0]);
            Runobj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
        }
        else if (CurDragId == 3) // For fried rice
        {

            Runobj.SetSprite(otherFood[1]);
            Runobj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
        }
        else if (CurDragId == 15) // For Juice
        {
            // Juice and noodles set no sprite, so Runobj keeps whichever sprite it had last. Ids
            // not listed in this chain leave Runobj where it is.
            Runobj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
        }
        else if(CurDragId == 16)
        {
            Runobj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
        }
    }

    public void EndDrag()
    {
        // Id 0 never goes on the plate. It is offered straight to the first character within 3
        // units, and CheckOrder's result is not used here.
        if (CurDragId == 0)
        {
            for (int i = 0; i < Charecters.Length; i++)
            {
                float dist = Runobj.getDistance(Charecters[i]);
                if (dist < 3)
                {
                    print("hello");
                    charQ.Tutorial = true;
                    charQ.CheckOrder(i, CurDragId);
                    Runobj.SetActive(false);
                    break;

                }
                
            }
        }

        // While a dish is on the plate, a drop of any id skips this block and reaches the reset
        // below, so the item returns to where it started.
        if (FoodOnPlate == false)
        {
            if (CurDragId == 6) // for strawberry sprite
            {
                // Fruits land in slot 2 when dropped under 2 units from it, and the slot takes the
                // fruit's own sprite. Cake and fried rice land in slots 1 and 0 and keep whatever
                // sprite those slots already have.
                float dist = Runobj.getDistance(plateFood[2]);
                if (dist < 2)
                {
                    print("fruitHit");
                    Runobj.SetActive(false);
                    plateFood[2].SetSprite(fruitSpr[CurDragId]);
                    plateFood[2].SetActive(true);

                    SettingsManager.Instance.DropSnd();
                    Plate.EnableDrag(true);
                    FoodOnPlate = true;
                    Plate.EnableDrag(true);
                    // The plate's new name carries the dish id that PlateBeginDrag reads later,
                    // for example "plate-6" for this fruit.
                    Plate.name = "plate-" + CurDragId;

                }
            }
            if (CurDragId == 7) // for Orange sprite
            {
                float dist = Runobj.getDistance(plateFood[2]);
                if (dist < 2)
                {
                    print("fruitHit");
                    Runobj.SetActive(false);
                    SettingsManager.Instance.DropSnd();
                    plateFood[2].SetSprite(fruitSpr[CurDragId]);
                    plateFood[2].SetActive(true);
                    Plate.EnableDrag(true);

                    FoodOnPlate = true;
                    Plate.EnableDrag(true);
                    Plate.name = "plate-" + CurDragId;
                }

            }
            if (CurDragId == 8) // For Pink grape sprite
            {
                float dist = Runobj.getDistance(plateFood[2]);
                if (dist < 2)
                {
                    print("fruitHit");
                    Runobj.SetActive(false);
                    SettingsManager.Instance.DropSnd();
                    plateFood[2].SetSprite(fruitSpr[CurDragId]);
                    plateFood[2].SetActive(true);
                    Plate.EnableDrag(true);

                    FoodOnPlate = true;
                    Plate.EnableDrag(true);
                    Plate.name = "plate-" + CurDragId;
                }

            }
            if (CurDragId == 9) // For Kiwi sprite
            {
                float dist = Runobj.getDistance(plateFood[2]);
                if (dist < 2)
                {
                    print("fruitHit");
                    SettingsManager.Instance.DropSnd();

                    Runobj.SetActive(false);
                    plateFood[2].SetSprite(fruitSpr[CurDragId]);
                    plateFood[2].SetActive(true);
                    Plate.EnableDrag(true);

                    FoodOnPlate = true;
                    Plate.EnableDrag(true);
                    Plate.name = "plate-" + CurDragId;
                }

            }
            if (CurDragId == 10) // For Litchi sprite
            {
                float dist = Runobj.getDistance(plateFood[2]);
                if (dist < 2)
                {
                    print("fruitHit");
                    SettingsManager.Instance.DropSnd();

                    Runobj.SetActive(false);
                    plateFood[2].SetSprite(fruitSpr[CurDragId]);
                    plateFood[2].SetActive(true);
                    Plate.EnableDrag(true);

                    FoodOnPlate = true;
                    Plate.EnableDrag(true);
                    Plate.name = "plate-" + CurDragId;
                }

            }
            if (CurDragId == 11) // For Pina sprite
            {
                float dist = Runobj.getDistance(plateFood[2]);
                if (dist < 2)
                {
                    print("fruitHit");
                    SettingsManager.Instance.DropSnd();
                    Runobj.SetActive(false);
                    plateFood[2].SetSprite(fruitSpr[CurDragId]);
                    plateFood[2].SetActive(true);
                    Plate.EnableDrag(true);

                    FoodOnPlate = true;
                    Plate.EnableDrag(true);
                    Plate.name = "plate-" + CurDragId;
                }

            }
            if (CurDragId == 12) // For Melon sprite
            {
                float dist = Runobj.getDistance(plateFood[2]);
                if (dist < 2)
                {
                    print("fruitHit");
                    SettingsManager.Instance.DropSnd();
                    Runobj.SetActive(false);
                    plateFood[2].SetSprite(fruitSpr[CurDragId]);
                    plateFood[2].SetActive(true);
                    Plate.EnableDrag(true);

                    FoodOnPlate = true;
                    Plate.EnableDrag(true);
                    Plate.name = "plate-" + CurDragId;
                }

            }

            if (CurDragId == 2) // For Cake sprite
            {
                float dist = Runobj.getDistance(plateFood[1]);
                if (dist < 2)
                {
                    print("cakeHit");
                    SettingsManager.Instance.DropSnd();
                    Runobj.SetActive(false);
                    plateFood[1].SetActive(true);
                    Plate.EnableDrag(true);
                    FoodOnPlate = true;
                    Plate.EnableDrag(true);
                    Plate.name = "plate-" + CurDragId;
                }

            }

            if (CurDragId == 3) // For fried rice 
            {
                float dist = Runobj.getDistance(plateFood[0]);
                if (dist < 2)
                {
                    print("friedRice");
                    SettingsManager.Instance.DropSnd();
                    Runobj.SetActive(false);
                    plateFood[0].SetActive(true);
                    Plate.EnableDrag(true);
                   
                    FoodOnPlate = true;
                    Plate.EnableDrag(true);
                    Plate.name = "plate-" + CurDragId;
                }


            }
        }
        // This runs after every drop, hit or miss, so Runobj is hidden and moved back to Pos,
        // ready for the next drag.
        Runobj.SetActive(false);
        Runobj.transform.position = Pos;

    }

    void WrngDish()
    {
        // Order1[1] and Order2[1] appear to hold the ids the two waiting characters asked for.
        // The dish is wrong only when neither ordered it; cake and fried rice are order ids 4 and 5.
        int id = (CurDragId == 2 || CurDragId == 3) ? CurDragId + 2 : CurDragId;
        if (charQ.Order1[1] != id && charQ.Order2[1] != id)
        {
            // lastCharacterDist is the distance to the last character checked. A near-miss of under 2
            // units shows the hand pointing to the dustbin.
            if(lastCharacterDist < 2)
            {
                // The hand hint is given TemplatePos and Dustbin as its two end objects.
                hand.arrowhandAnim(TemplatePos, Dustbin, 1);
            }
            // DishisWrong
            float dist = curplateObj.getDistance(Dustbin);
            // When the plate is dropped within 3 units of the dustbin, the plate and every
            // plateFood slot are hidden, Plate gets popUp, and FoodOnPlate is cleared so that new
            // food can be placed.
            if (dist < 3)
            {
                Plate.EnableDrag(false);
                curplateObj.SetActive(false);
                for (int i = 0; i < plateFood.Length; i++)
                {

                    plateFood[i].SetActive(false);
                    hand.HideHand();
                }
                Plate.popUp(0, 1);
                FoodOnPlate = false;

            }

        }
        else
        {
            // A dish that a waiting character did order is kept and sent back to Pos2, so it can
            // be taken to the right character.
            curplateObj.transform.position = Pos2;
        }
    }
    void WrngJuice()
    {
        // Same flow as WrngDish, but it compares finalId, the same juice id that PlateEndDrag
        // sends to CheckOrder.
        if (charQ.Order1[1] != finalId && charQ.Order2[1] != finalId)
        {
            if (lastCharacterDist < 2)
            {
                hand.arrowhandAnim(TemplatePos, Dustbin, 1);
            }
            // DishisWrong
            float dist = curplateObj.getDistance(Dustbin);
            if (dist < 3)
            {
                Plate.EnableDrag(false);
                curplateObj.SetActive(false);
                for (int i = 0; i < plateFood.Length; i++)
                {

                    plateFood[i].SetActive(false);
                    hand.HideHand();
                }
                Plate.popUp(0, 1);
                FoodOnPlate = false;

            }
        }
        else
        {
            curplateObj.transform.position = Pos2;
        }
    }

    void WrngNoodels()
    {
        // Same flow once more, with FinalNoodleID as the dish id.
        if (charQ.Order1[1] != FinalNoodleID && charQ.Order2[1] != FinalNoodleID)
        {
            if (lastCharacterDist < 2)
            {
                hand.arrowhandAnim( TemplatePos, Dustbin, 1);
            }
            // DishisWrong
            float dist = curplateObj.getDistance(Dustbin);
            if (dist < 3)
            {
                Plate.EnableDrag(false);
                curplateObj.SetActive(false);
                for (int i = 0; i < plateFood.Length; i++)
                {

                    plateFood[i].SetActive(false);
                    hand.HideHand();
                }
                Plate.popUp(0, 1);
                FoodOnPlate = false;

            }
        }
        else
        {
            curplateObj.transform.position = Pos2;
        }
    }
    public void PlateBeginDrag(GameObject obj)
    {
        hand.HideHand();
        curplateObj = obj;
        // The plate was renamed "plate-<id>" when food was placed on it, so this id tells
        // PlateEndDrag which dish it carries.
        CurDragId = int.Parse(curplateObj.name.Split('-')[1]);
        Pos2 = curplateObj.transform.position;
    }
    public void PlateOnDrag()
    {
        curplateObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
    }
    public void PlateEndDrag()
    {
        if (CurDragId == 15) // For Juice
        {
            bool orderMatched = false;
            
            for (int i = 0; i < Charecters.Length; i++)
            {
                float dist = curplateObj.getDistance(Charecters[i]);
                // The loop stops at the first character under 2 units, so lastCharacterDist is
                // under 2 only if the plate reached someone. Otherwise it holds the distance to
                // the last character in the array.
                lastCharacterDist = dist;
                if (dist < 2)
                {
                    print("curdragId" + finalId);
                    print("juice_hello");
                    // orderMatched stays false when no character is within 2 units, and that case
                    // also goes to the wrong-juice handler.
                    orderMatched = charQ.CheckOrder(i, finalId);
                    break;
                }
            }
            if (orderMatched) // juice
            {
                print("juiceCheck");
                print("got_you");
                SettingsManager.Instance.RevealSnd();
                // A match clears FoodOnPlate, locks and hides the plate, hides every food slot,
                // then calls popUp on Plate, so the next dish starts on an empty plate.
                FoodOnPlate = false;
                Plate.EnableDrag(false);
                curplateObj.SetActive(false);
                for (int i = 0; i < plateFood.Length; i++)
                {
                    plateFood[i].SetActive(false);
                }
                Plate.popUp(0, 1);
            }
            else
            {
                WrngJuice();
            }
        }

        // Same flow as the juice branch, with FinalNoodleID as the dish id and WrngNoodels on a
        // miss.
        if (CurDragId == 16)
        {
            bool orderMatched = false;

            for (int i = 0; i < Charecters.Length; i++)
            {
                float dist = curplateObj.getDistance(Charecters[i]);
                lastCharacterDist = dist;
                if (dist < 2)
                {
                    print("curdragId" + FinalNoodleID);
                    print("Noodles_hello");
                    orderMatched = charQ.CheckOrder(i, FinalNoodleID);
                    break;
                }
            }
            if (orderMatched) // noodles
            {
                print("noodlesCheck");
                print("got_you");
                SettingsManager.Instance.RevealSnd();
                FoodOnPlate = false;
                Plate.EnableDrag(false);
                curplateObj.SetActive(false);
                for (int i = 0; i < plateFood.Length; i++)
                {
                    plateFood[i].SetActive(false);
                }
                Plate.popUp(0, 1);
            }
            else
            {
                WrngNoodels();
            }
        }

        if (CurDragId == 2 || CurDragId == 3)
        {
            bool orderMatched = false;
            for (int i = 0; i < Charecters.Length; i++)
            {
                float dist = curplateObj.getDistance(Charecters[i]);
                lastCharacterDist = dist;
                if (dist < 2)
                {
                    print("curdragId" + CurDragId);
                    print("cake");
                    // Cake (2) and fried rice (3) are checked as order ids 4 and 5, the same shift
                    // that WrngDish applies.
                    orderMatched = charQ.CheckOrder(i, CurDragId + 2);
                    break;
                }
            }
            if (orderMatched) // cake right
            {
                print("got_you");
                FoodOnPlate = false;
                Plate.EnableDrag(false);
               SettingsManager.Instance.RevealSnd();
                curplateObj.SetActive(false);
                for (int i = 0; i < plateFood.Length; i++)
                {
                    plateFood[i].SetActive(false);
                }
                Plate.popUp(0, 1);
            }
            else
            {
                WrngDish();
            }
        }
        // Fruit ids go to CheckOrder unchanged and, on a miss, fall back to WrngDish like cake and
        // fried rice.
        if (CurDragId == 6 || CurDragId == 7 || CurDragId == 8 || CurDragId == 9 || CurDragId == 10 || CurDragId == 11 || CurDragId == 12)
        {
            bool orderMatched = false;
            for (int i = 0; i < Charecters.Length; i++)
            {
                float dist = curplateObj.getDistance(Charecters[i]);
                lastCharacterDist = dist;
                if (dist < 2)
                {
                    print("curdragId" + CurDragId);
                    print("hello");

                    orderMatched = charQ.CheckOrder(i, CurDragId);
                    break;
                }
            }
            if (orderMatched) // fruits
            {
                print("got_you");
                FoodOnPlate = false;
                Plate.EnableDrag(false); SettingsManager.Instance.RevealSnd();
                curplateObj.SetActive(false);
                for (int i = 0; i < plateFood.Length; i++)
                {
                    plateFood[i].SetActive(false);
                }
                Plate.popUp(0, 1);
            }
            else
            {
                WrngDish();
            }
        }
        // This runs after every branch, including a served or binned plate, so the plate always
        // ends at Pos2, where its drag began.
        curplateObj.transform.position = Pos2;
    }
}
