/*
 * Shared static state and helpers for the mini games: per-level coin values, character and popup
 * ids, and layout data. The helpers build UI objects sized from sprites, split an amount into
 * money objects and keep coins in PlayerPrefs. Level progress is stored per key as a string of "0"
 * and "1" characters: AddLevels appends zeros and UpdateLevels sets one index to "1". panel3,
 * resize, Btns and parentStartY must be assigned before checkHeight, which shrinks the buttons
 * until they fit and then calls setPosition.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// this script control between all games
/// </summary>
public class CommonManager : MonoBehaviour {

    public static Sprite[] dress = new Sprite[10];

    /// <summary>
    /// Indexed by level; the array has eleven entries.
    /// </summary>
    public static int[] levelCoin = new int[] { 25, 30, 10, 50, 15, 100,20, 20,5,5,10 };
    public static int curCharId = 0;
    public static int curLevel=-1;
    public static string[] levelsComplete;
    public static bool isMiniGameContinue;
    public static int objCount = 0;
    public static int curCoinCounter = 0;
    public static int curMenu = 0;
    public static int finalJuiceID = 0; // for cooking
    public static int FinalNoodlesID = 0;
    public static bool IsNoodlesMade = false;
    public static bool IsJuiceMade = false;
    public static int musicleve = 0;

    // noodles machine
    public static int CharId = 0;
    public static bool FinalMuiscScene = false;
    public static int DotGameId = 0;
    public static int[] CharQId=new int[2];

    public static int[] charSprID=new int[2];
    public static int[] charPopUpID= new int[2];
    public static int[] charPopUpSprID0 = new int[2];
    public static int[] charPopUpSprID1 = new int[2];
    public static bool[] charOnScreen = new bool[2];

    public static bool Char1onScreen = false;
    public static bool Cha2onScreen = false;

    public static bool IsPlayGroundCleanup = false;
    public static bool IsCharFreeze = false;
    public static int[] popup1Tick = new int[2];
    public static int[] popup2Tick = new int[2];
    /// <summary>
    /// checkHeight stores one Rect per button here, so Btns may have at most four entries.
    /// </summary>
    public static Rect[] pos = new Rect[4];

    //ClosetMini Game
    public static int Order10;
    public static int Order11;
    public static int Order20;
    public static int Order21;

    public static int popup10;
    public static int popup11;
    public static int popup20;
    public static int popup21;

    public static GameObject panel3;
    public static GameObject resize;
    public static GameObject[] Btns;
    public static Sprite[] panel3props;
    public static float btnHeight, btnSpace;
    public static float parentStartY;

    public static int[] Levelpopup=new int[5];

    public static int curCustomer;
    public static int dishOrder;

    public static bool IsErase = false;
    public static int[] JuiceId = new int[2];
    public static int[] FruitId = new int[2];
    public static bool[] checkJuice = new bool[2];

    //Clean Up Mini Game
    public static bool[] isCleanPopUp = new bool[4];

    public static bool isClaimed;

   /// <summary>
   /// Draws without replacement from the list 0..maxN-1 to fill the first maxN slots with a random
   /// permutation, for example {2, 0, 1} for maxN 3. ary must have at least maxN slots.
   /// </summary>
   public static int[] GenerateRandArray1(int[] ary, int maxN)
   {
       int x = 0;
       List<int> _arysrc = new List<int>();
       for (int i = 0; i < maxN; ++i)
           _arysrc.Add(i);
       for (int i = 0; i < maxN; ++i)
       {
           x = Random.Range(0, _arysrc.Count);
           ary[i] = _arysrc[x];
           _arysrc.RemoveAt(x);
       }
       return ary;
   }


    /// <summary>
    /// Sets the sprite for UI object
    /// </summary>
    /// <returns>The sprite.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="spr">Spr.</param>
    public static GameObject SetSprite(GameObject obj, Sprite spr, float ratio = 100)
    {
        float x = 0;
        float y = 0;
        obj.GetComponent<Image>().sprite = spr; 
        // Size is the sprite's bounds times ratio; a sprite 1.28 units wide at ratio 100 becomes
        // 128 wide.
        x = spr.bounds.size.x * ratio;
        y = spr.bounds.size.y * ratio;
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
        return obj;
    }

    /// <summary>
    /// Will create and set the sprite to that bounds
    /// </summary>
    /// <returns>The game object.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="spr">Spr.</param>
    /// <param name="pos">Position.</param>
    /// <param name="parentObj">Parent object.</param>
    /// <param name="itemID">Item I.</param>
    /// <param name="ratio">Ratio.</param>
    /// <param name="groupID">Group I.</param>
    public static GameObject CreateGameObject(GameObject obj, Sprite spr, Vector3 pos, Transform parentObj, int itemID = 0, float ratio = 100, int groupID = 0)
    {
        GameObject tempObj = Instantiate(obj, pos, Quaternion.identity) as GameObject;
        tempObj.transform.SetParent(parentObj);
        // Scale is set again after SetParent, so the copy uses the template's scale under its new
        // parent.
        tempObj.transform.localScale = obj.GetScale();
        ObjManager myObj = tempObj.GetComponent<ObjManager>();
        myObj.myID = itemID;
        myObj.myGroup = groupID;
        // The name is the id's text, so it can be parsed back with int.Parse.
        tempObj.name = itemID.ToString();
        tempObj.SetActive(true);
        return SetSprite(tempObj, spr, ratio);

    }

    public static GameObject CreateGameObject(GameObject obj, Sprite spr, Vector3 pos, Transform parentObj, float ratio = 100)
    {
        GameObject tempObj = Instantiate(obj, pos, Quaternion.identity) as GameObject;
        tempObj.transform.SetParent(parentObj);
        tempObj.transform.localScale = obj.GetScale();

        tempObj.SetActive(true);
        return SetSprite(tempObj, spr, ratio);

    }


    /// <summary>
    /// Create a objects with parent and position
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="pos">Position.</param>
    /// <param name="parentObj">Parent object.</param>
    /// <param name="ratio">Ratio.</param>
    public static GameObject CreateGameObject(GameObject obj, Vector3 pos, Transform parentObj, float ratio = 100)
    {
        GameObject tempObj = Instantiate(obj, pos, Quaternion.identity) as GameObject;
        tempObj.transform.SetParent(parentObj);
        tempObj.transform.localScale = obj.GetScale();
        tempObj.SetActive(true);
        return tempObj;
    }

    /// <summary>
    /// Greedy split that takes values from the end of moneyVal first, so moneyVal should be
    /// ascending. With {1, 5, 10} and 27 it makes 10, 10, 5, 1, 1. Any remainder that no value fits
    /// produces no object.
    /// </summary>
    public static GameObject[] GenerateMoney(int totalValue, GameObject runTimeObj, Sprite[] moneySprs, int[] moneyVal, Transform parentObj, float spriteRatio = 100)
    {
        List<GameObject> tempArray = new List<GameObject>();

        for (int i = moneyVal.Length - 1; i >= 0; i--)
        {
            if (totalValue <= 0)
            {
                break;
            }

            while (totalValue >= moneyVal[i])
            {
                totalValue -= moneyVal[i];

                Vector3 pos = parentObj.transform.position;
                // Integer overload with an exclusive maximum, so each offset is -1 or 0.
                float randomX = Random.Range(-1, 1);
                float randomY = Random.Range(-1, 1);

                pos = new Vector3(pos.x + randomX, pos.y + randomY, pos.z);

                tempArray.Add(CreateGameObject(runTimeObj, moneySprs[i], pos, parentObj, moneyVal[i], spriteRatio, i));
            }
        }
        return tempArray.ToArray();
    }

    // don't want to change animation
    // only if not playing
public static Animator EyeControl(Animator ac,string stateName)
    {
        if (ac.GetCurrentAnimatorStateInfo(0).IsName(stateName))
        {
        }
        else
        {
            ac.Play(stateName);
        }
        return ac;
    }

    public static  void AddCoins(int n)
    {
        // A missing key starts the balance at 500. RemoveCoins does not check the balance, so the
        // total can go below zero.
        int coinCount = PlayerPrefs.GetInt("CoinsCount", 500);
        coinCount+= n;
        PlayerPrefs.SetInt("CoinsCount", coinCount);
    }

    public static void RemoveCoins(int n)
    {
        int coinCount = PlayerPrefs.GetInt("CoinsCount", 500);
        coinCount -= n;
        PlayerPrefs.SetInt("CoinsCount", coinCount);
    }

  /// <summary>
  /// Sets index n of the stored progress string to "1"; "0100" with n 2 becomes "0110". n must be
  /// below the string's length.
  /// </summary>
  public static void UpdateLevels(string levelName,int n)
    {
        string str = string.Empty;
        str = PlayerPrefs.GetString(levelName);
        levelsComplete = new string[str.Length];
        for (int i = 0; i < str.Length; i++)
        {
            levelsComplete[i] = str[i].ToString();
        }
        levelsComplete[n] = "1";
        str = string.Empty;
        for (int i = 0; i < levelsComplete.Length; i++)
        {
            str += levelsComplete[i];

        }
        PlayerPrefs.SetString(levelName, str);
        print("STR " + str);
    }

    /// <summary>
    /// Pads the stored string with levelCount zeros; "01" plus 3 gives "01000", and a missing key
    /// gives only zeros.
    /// </summary>
    public static void AddLevels(string levelName,int levelCount)
    {
        string str = string.Empty;
        str = PlayerPrefs.GetString(levelName);
        levelsComplete = new string[str.Length+levelCount];
        for (int i = 0; i < levelsComplete.Length; i++)
        {
            if (i < str.Length)
            {
                levelsComplete[i] = str[i].ToString();
            }
            else
            {
                levelsComplete[i] = "0";
            }
        }
        str = string.Empty;
        for (int i = 0; i < levelsComplete.Length; i++)
        {
            str += levelsComplete[i];

        }
        PlayerPrefs.SetString(levelName, str);
        print("Add Level str " + str);
    }

    
     /// <summary>
     /// Width is fixed at 130 and the height keeps the sprite's aspect, floored; bounds of 2 by 1
     /// give 260 by 130, ratio 2, so the result is 130 by 65.
     /// </summary>
     public static GameObject SetSpriteG(GameObject obj, Sprite spr, GameObject _panel3, GameObject _resize, GameObject[] _Btns)
    {
        float x = 0;
        float y = 0;
        obj.GetComponent<Image>().sprite = spr;
        x = spr.bounds.size.x * 130f;
        y = spr.bounds.size.y * 130f;
        float ratio = x / y;

        while (x > 130)
        {
            x--;
        }
        x = 130;
        y = x / ratio;
        y=Mathf.Floor(y);
       
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
  
        return obj;
    }

    /// <summary>
    /// Takes one unit off the width and recomputes the height from the aspect, floored; 100 by 50
    /// becomes 99 by 49.
    /// </summary>
    public static GameObject resizeButtons(GameObject obj,Rect rect)
    {
        float x = 0;
        float y = 0;
      
        x = rect.width;
        y = rect.height;
        float ratio = x / y;
      
        x--;
        y = x / ratio;
        y = Mathf.Floor(y);
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
        return obj;    
    }

    /// <summary>
    /// Sums the button heights and shares the panel's free height, minus 77, evenly over Length + 1
    /// gaps. If the sum exceeds the room left with 3 per gap, every button shrinks one step and the
    /// check repeats. Example: panel 400 with three buttons of 100 gives btnSpace (400 - 77 - 300)
    /// / 4 = 5.75 and a limit of 311, so setPosition runs.
    /// </summary>
    public static void checkHeight()
    {
        float x = 0;

        for (int i = 0; i < Btns.Length; i++)
        {
            pos[i] = Btns[i].GetComponent<RectTransform>().rect;
            x += pos[i].height;
        }
        btnHeight = x;
        btnSpace = (panel3.GetComponent<RectTransform>().rect.height - 77 - btnHeight) / (Btns.Length + 1);
        float tempVal = panel3.GetComponent<RectTransform>().rect.height - 77 - (Btns.Length + 1) * 3;
        if (x > tempVal)
        {
            for (int i = 0; i < Btns.Length; i++)
            {
                resizeButtons(Btns[i],pos[i]);
            }
            checkHeight();
        }
        else
        {
            setPosition();
        }
    }


    /// <summary>
    /// Stacks the buttons downward: the first has its top edge at 0, and each next centre sits half
    /// heights plus btnSpace below the previous one. resize then drops by half the unused height;
    /// in the example above, (400 - 77 - 311.5) / 2 = 5.75.
    /// </summary>
    public static void setPosition()
    {
 
        Btns[0].transform.localPosition = new Vector3(0, -Btns[0].GetComponent<RectTransform>().rect.height / 2, 0);
      
        for (int i = 1; i < Btns.Length; i++)
        {

            float yVal = Btns[i - 1].GetComponent<RectTransform>().anchoredPosition.y - (Btns[i - 1].GetComponent<RectTransform>().rect.height / 2 + btnSpace + Btns[i].GetComponent<RectTransform>().rect.height / 2);
            Btns[i].transform.localPosition = new Vector3(0, yVal, 0);
       
        }
        float halfSpareSpace = (panel3.GetComponent<RectTransform>().rect.height - 77 - (btnHeight + (btnSpace * (Btns.Length - 1)))) / 2;       
        resize.transform.localPosition = new Vector3(0, parentStartY - halfSpareSpace, 0);
    
    }
}
