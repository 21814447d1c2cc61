/*
 * Runs a pair-joining puzzle on a 7 by 7 grid of tiles. After a short delay, LevelSteup reads a
 * layout string and puts two characters of each of four kinds on the tiles where a letter first
 * and last appears, blocking those tiles. Update turns a press, drag and release into a path:
 * createLine adds each tile the pointer enters if it neighbours the last one, and releasing on the
 * other character of the same kind hands over to finishLine. The isCrossed and isFinished arrays
 * are shared by all these steps. Crossed tiles cannot be entered again, and finished tiles stay
 * crossed when resetLine clears a failed or completed drag. After four completed paths, onComplete
 * is invoked.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BuddyConnect : MonoBehaviour
{
    Bounds bound;
    public GameObject ConnectBox;
    public GameObject CharParent;
    public GameObject LineTrail;
    public GameObject RunObj;
    public GameObject nextBtn;
    public GameObject[] BoxPositions;
    public GameObject[] PlayCharsPrefab;
    public Color[] playerColor;
    /// <summary>
    /// Grid view of BoxPositions, filled by LevelSteup so that Tiles[row, col] holds
    /// BoxPositions[row * 7 + col].
    /// </summary>
    public GameObject[,] Tiles;

    /// <summary>
    /// LastTile and lastPlace hold the end of the path drawn so far, as an object and as a tile
    /// index. Each new segment starts at LastTile, and the adjacency checks measure from lastPlace.
    /// </summary>
    private GameObject LastTile;
    private int lastPlace;
    /// <summary>
    /// curCharObj is the character a drag started on. On a successful release it becomes the end
    /// character and prevCharObj takes the start one, so finishLine can switch off both colliders.
    /// </summary>
    private GameObject curCharObj;
    private GameObject prevCharObj;
    public Text connect_txt;
    public Text level_txt;
    /// <summary>
    /// Tiles added during the current drag, in order. finishLine marks them finished and resetLine
    /// empties the list.
    /// </summary>
    public List<int> crossedIds = new List<int>();
    private List<int> CharPosList = new List<int> { };

    int connectCount = 0;
    /// <summary>
    /// For each tile index, its "row-col" text; for example, index 17 is "2-3". checkDiagonal and
    /// checkMaxTile split it to get the coordinates back.
    /// </summary>
    string[] RowsAndColumns = new string[49];
    int[,] RowsAndColumnVal = new int[7, 7];
    /// <summary>
    /// True for tiles a new segment may not enter: character tiles, tiles of the current drag and
    /// tiles of completed paths.
    /// </summary>
    public bool[] isCrossed = new bool[49];
    /// <summary>
    /// True for tiles that belong to a completed path; resetLine leaves these crossed.
    /// </summary>
    public bool[] isFinished = new bool[49];

    /// <summary>
    /// The eight characters made by LevelSteup, indexed by slot 0 to 7; restartLevel turns their
    /// colliders back on.
    /// </summary>
    GameObject[] MainPlayers = new GameObject[8];
    /// <summary>
    /// Tile index of each character slot. It is re-marked as crossed whenever the flags are
    /// cleared, so no path runs through a character.
    /// </summary>
    public int[] avoidIntersect = new int[8];

    int curLevel = 1;
    int levelCount;
    public int[] shuffleAry;

    /// <summary>
    /// LevelSteup reads the chosen string with one character per tile index and uses only the
    /// positions of the letters Y, R, B and G. Each of these letters must occur in the string,
    /// since a missing one gives index -1 and that index is then used on BoxPositions.
    /// </summary>
    string[] randTilesOrder = new string[] {
        "9R9G999999B99999G9Y99999999999R99999B99Y999999999",
        "000RGR000000Y00000B0GBY00",
        "000RG0YBG0000000000B00R0Y",
        "Y0BRG00000000G00B00R0000Y",
        "B00Y0G0000Y0GB00R0R000000",
        "000R00YBG000Y0000000BGR00",
        "00000G00R0BRBY000000Y000G",
        "BYR00000000BG0000000GY00R",
        "BY00000G00R0B0000000RGY00",
        "00000YG0G0B00000YR0R0000B",
        "R000R0BGBY000000G000000Y0",
        "000000Y0B000B0000R0GRYG00",
        "00000RB0B0000G0G00Y0Y0R00",
        "R0GYBB000000G0000RY000000",
        "00000BG0G0R00000B0RY000Y0",
        "R000R000000BY0G0000Y0G00B",
        "000000R0R00000BB0G0YY000G",
        "00G0R0R00Y0B0B00Y0000000G",
        "B000Y000000RG0000B00GRY00",
        "000000B0BY00000GY0RG0000R",
        "00000G00R0YRBY00B0000000G",
        "YB00000GR0Y0B0000000RG000",
        "00R0GRB00YG0B00Y000000000",
        "0YB000G0000YR00GR0000000B",
        "00000RB0GR0YB0Y0G00000000",
        "RG00B00B00Y0000000G0YR000",
        "0R0000Y0B0RB000YG0G000000",
        "000000Y00000RY0GB0B000GR0",
        "G000B00Y0Y00B0R0R00G00000",
        "BG0Y00B0R00YG000R00000000",
        "G000Y00R00000Y00B0R00G00B",
        "00000RG0G00000000YB0BYR00",
        "00YRG0B000000000BRGY00000",
        "0000B0Y00Y000BR000G0GR000",
        "00000RY0Y0G00000BRB00G000",
        "BG00Y0R0YB000G0000R000000",
        "R0B00G00R00000000Y00YG00B",
        "BGYRY0000000000000R0BG000",
        "0000B0RY000000000Y00G0RGB",
        "0G00Y0Y00G0000RRB0B000000",
    };

    int[] randList = new int[40];

    private void Start()
    {
        // Sized to the number of layouts, which is also the bound at which selectOrder wraps
        // levelCount.
        shuffleAry = new int[randTilesOrder.Length];
        shuffleAry.GenerateRandArray(shuffleAry.Length);
        bound = GameObject.Find("WorldBorder").GetComponent<Bounds>();
        // LevelSteup runs 0.3 s later through Invoke, after the rest of Start has created Tiles
        // and stored RunStartPos, which LevelSteup and resetLine rely on.
        Invoke("LevelSteup", 0.3f);
        Tiles = new GameObject[7, 7];
        RunStartPos = RunObj.transform.position;
        for (int i = 0; i < randList.Length; i++)
        {
            randList[i] = i;
        }
        randList.ShuffleArray();
    }

    /// <summary>
    /// Sets up a level: clears the tile flags, removes characters and drawn lines left from before,
    /// names and shows the tiles, builds the row and column tables, then places the eight
    /// characters. nextLevel calls it again for each new level.
    /// </summary>
    public void LevelSteup()
    {
        for (int i = 0; i < isFinished.Length; i++)
        {
            isFinished[i] = false;
            isCrossed[i] = false;
        }
        // The stored character tiles are blocked first; the placement loop below overwrites
        // avoidIntersect with the new tiles and blocks them.
        for (int i = 0; i < avoidIntersect.Length; i++)
        {
            isCrossed[avoidIntersect[i]] = true;
        }
        connectCount = 0;
        string layout = selectOrder();
        // Slots come in pairs by letter: 0 and 1 hold the first and last Y, 2 and 3 the first and
        // last R, then B, then G. If a letter appears only once, both slots of its pair get the
        // same tile.
        int[] tagPosAry = new int[8];
        tagPosAry[0] = layout.IndexOf("Y");
        tagPosAry[1] = layout.LastIndexOf("Y");
        tagPosAry[2] = layout.IndexOf("R");
        tagPosAry[3] = layout.LastIndexOf("R");
        tagPosAry[4] = layout.IndexOf("B");
        tagPosAry[5] = layout.LastIndexOf("B");
        tagPosAry[6] = layout.IndexOf("G");
        tagPosAry[7] = layout.LastIndexOf("G");
        // Only children after the first four are destroyed, so the first four children of
        // CharParent stay. Destroy takes effect at the end of the frame, so child indices do not
        // shift while this loop runs.
        if (CharParent.Length() > 4)
        {
            for (int i = 4; i < CharParent.Length(); i++)
            {
                Destroy(CharParent.transform.GetChild(i).gameObject);
            }
        }
        // Drawn paths are copies of LineTrail named LINE; only objects tagged Finish that carry
        // that name are removed.
        GameObject[] GOs = GameObject.FindGameObjectsWithTag("Finish");
        for (int i = 0; i < GOs.Length; i++)
        {
            if (GOs[i].name == "LINE")
            {
                Destroy(GOs[i].gameObject);
            }
        }

        // Every tile is shown again and named "Pos-" plus its index. Update reads the index back
        // from the part after the dash.
        for (int i = 0; i < BoxPositions.Length; i++)
        {
            BoxPositions[i].SetActive(true);
            BoxPositions[i].name = "Pos-" + i;
            CharPosList.Add(i);
        }
        int tileIndex = 0;
        // Requires at least 49 BoxPositions and fills them row by row: tileIndex = i * 7 + j. For
        // example, i = 2 and j = 3 give 17, stored as "2-3" and in RowsAndColumnVal[2, 3].
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                Tiles[i, j] = BoxPositions[tileIndex];
                RowsAndColumns[tileIndex] = i + "-" + j;
                RowsAndColumnVal[i, j] = tileIndex;
                tileIndex++;
            }
        }
        Vector3 newPos = bound.bounds[4].transform.position;
        newPos.z = ConnectBox.transform.position.z;
        ConnectBox.SetActive(true);
        int charID = 0;
        int charPlayId = 0;
        // charID is the prefab and kind (0 to 3), and charPlayId is the slot (0 to 7). Slots 0 and
        // 1 use prefab 0 at the Y tiles, slots 2 and 3 use prefab 1 at the R tiles, and so on.
        // Each character's tile is hidden and blocked, and its index is kept in avoidIntersect.
        for (int i = 0; i < 4; i++)
        {
            for (int c = 0; c < 2; c++)
            {
                int tile = tagPosAry[charPlayId];
                MainPlayers[charPlayId] = createCharacter(charID, BoxPositions[tile].transform.position, tile, charPlayId);
                BoxPositions[tile].SetActive(false);
                isCrossed[tile] = true;
                avoidIntersect[charPlayId] = tile;
                charPlayId++;
            }
            charID++;
        }

        nextBtn.SetActive(false);
    }

    /// <summary>
    /// Advances levelCount, wrapping to 0 when it reaches the length of shuffleAry (with 40 layouts
    /// it runs 1 to 39, then 0), and prints the shuffleAry value at that position. The layout
    /// returned is randTilesOrder[0] on every call.
    /// </summary>
    string selectOrder()
    {
        string selectionOrder;
        int count = 0;
        selectionOrder = randTilesOrder[0];
        levelCount++;
        if (levelCount >= shuffleAry.Length)
        {
            levelCount = 0;
        }
        print(shuffleAry[levelCount]);
        return selectionOrder;
    }

    /// <summary>
    /// Creates one character from PlayCharsPrefab[id] under CharParent at the given world position,
    /// turned by CharRotation[cId], so CharRotation needs an entry for each slot. The name
    /// "CHAR-kind-tile" is where Update later reads the character's kind and tile from.
    /// </summary>
    GameObject createCharacter(int id, Vector3 Pos, int posID, int cId)
    {
        GameObject charObj;
        charObj = Instantiate(PlayCharsPrefab[id]);
        charObj.transform.SetParent(CharParent.transform);
        charObj.transform.localScale = Vector3.one;
        charObj.transform.position = Pos;
        charObj.SetRotation(0f, 0f, CharRotation[cId]);
        charObj.name = "CHAR-" + id + "-" + posID;
        return charObj;
    }


    /// <summary>
    /// Handles one press, drag and release: the press picks the starting character, holding extends
    /// the path, and the release either completes the path or clears it with resetLine.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A raycast with zero direction returns the collider under the pointer's world point,
            // if there is one.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                // Only a character starts a drag. Its kind sets the line colour from playerColor
                // and is what the release must match, and its tile becomes the first path point.
                if (hit.collider.name.Split('-')[0] == "CHAR")
                {
                    curChar = int.Parse(hit.collider.name.Split('-')[1]);
                    LineTrail.GetComponent<LineRenderer>().positionCount = 0;
                    LineTrail.GetComponent<LineRenderer>().startColor = playerColor[curChar];
                    LineTrail.GetComponent<LineRenderer>().endColor = playerColor[curChar];
                    LineTrail.GetComponent<LineRenderer>().sortingLayerName = "Enemy";
                    var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    LastTile = hit.collider.gameObject;
                    lastPlace = int.Parse(hit.collider.name.Split('-')[2]);
                    curCharObj = hit.collider.gameObject;
                    LineDrawStarted = true;
                }
            }
        }

        // While held, RunObj follows the pointer at the line's depth, and tiles under the pointer
        // are offered to createLine.
        if (Input.GetMouseButton(0))
        {
            if (LineDrawStarted)
            {
                var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pos.z = LineTrail.transform.position.z;
                RunObj.transform.position = pos;
                var lineRenderer = LineTrail.GetComponent<LineRenderer>();
                lineRenderer.numCapVertices = 5;
                lineRenderer.numCornerVertices = 10;
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null)
                {
                    // Any other collider under the pointer is expected to be named "<prefix>-<tile
                    // index>", like the "Pos-" tiles. A tile that is already crossed is ignored,
                    // so moving back over the path adds nothing.
                    if (hit.collider.name.Split('-')[0] != "CHAR")
                    {
                        int getVal = int.Parse(hit.collider.name.Split('-')[1]);
                        if (!isCrossed[getVal])
                        {
                            createLine(getVal);
                        }
                    }
                }
            }
        }


        // Only a release on a character of the same kind passes that character's tile to
        // finishLine. A release on empty space, on a tile or on a character of another kind clears
        // the drag.
        if (Input.GetMouseButtonUp(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                if (hit.collider.name.Split('-')[0] == "CHAR")
                {
                    int getVal = int.Parse(hit.collider.name.Split('-')[1]);
                    // Releasing on the starting character itself joins nothing.
                    if (!checkConnection(getVal) || hit.collider.gameObject == curCharObj)
                    {
                        resetLine();
                        return;
                    }

                    // Roles shift so that finishLine sees the start character as prevCharObj and
                    // the target as curCharObj.
                    prevCharObj = curCharObj;
                    curCharObj = hit.collider.gameObject;
                    finishLine(int.Parse(hit.collider.name.Split('-')[2]));
                }
                else
                {
                    resetLine();
                }
            }
            else
            {
                resetLine();
            }
        }
    }

    /// <summary>
    /// Adds the tile only if it is a direct neighbour of lastPlace: in the same row or column and
    /// one step away. Each step appends two points to LineTrail, the previous end and the new tile.
    /// The tile then becomes the new end, is blocked, and is recorded in crossedIds.
    /// </summary>
    void createLine(int id)
    {
        if (checkDiagonal(id))
        {
            if (checkMaxTile(id))
            {
                var lineRenderer = LineTrail.GetComponent<LineRenderer>();
                lineRenderer.positionCount++;
                lineRenderer.SetPosition(lineRenderer.positionCount - 1, LastTile.transform.position);
                lineRenderer.positionCount++;
                lineRenderer.SetPosition(lineRenderer.positionCount - 1, BoxPositions[id].transform.position);
                LastTile = BoxPositions[id];
                lastPlace = id;
                isCrossed[id] = true;
                crossedIds.Add(id);
            }
        }
    }

    /// <summary>
    /// Closes the path on the target character's tile. That tile must be a direct neighbour of the
    /// last one, and VerifyPath must find every tile listed for the current kind crossed. On
    /// success the last segment is drawn, both characters' colliders are turned off so they cannot
    /// take part in another path, and a copy of LineTrail keeps the drawing. On any failure the
    /// drag is cleared and nothing is kept.
    /// </summary>
    void finishLine(int id)
    {
        if (checkMaxTile(id))
        {
            if (checkDiagonal(id))
            {
                if (VerifyPath())
                {
                    var lineRenderer = LineTrail.GetComponent<LineRenderer>();
                    lineRenderer.positionCount++;
                    lineRenderer.SetPosition(lineRenderer.positionCount - 1, LastTile.transform.position);
                    lineRenderer.positionCount++;
                    lineRenderer.SetPosition(lineRenderer.positionCount - 1, BoxPositions[id].transform.position);
                    LastTile = BoxPositions[id];
                    lastPlace = id;
                    isCrossed[id] = true;
                    LineDrawStarted = false;
                    curCharObj.GetComponent<CircleCollider2D>().enabled = false;
                    prevCharObj.GetComponent<CircleCollider2D>().enabled = false;
                    curCharObj = null;
                    prevCharObj = null;
                    // The copy is made before resetLine sets LineTrail's point count to 0, so it
                    // keeps every point of the finished path.
                    GameObject newLine = Instantiate(LineTrail);
                    newLine.transform.SetParent(LineTrail.transform.parent);
                    newLine.transform.localScale = Vector3.one;
                    newLine.transform.position = LineTrail.transform.position;
                    newLine.name = "LINE";
                    // Marking the drag's tiles finished before resetLine keeps them blocked for
                    // later paths.
                    for (int i = 0; i < crossedIds.Count; i++)
                    {
                        isFinished[crossedIds[i]] = true;
                    }
                    checkLevelEnd();
                    resetLine();

                }
                else
                {
                    print("1 Reset");
                    isCrossed[id] = false;
                    resetLine();
                }
            }
            else
            {
                print("1 Reset");
                isCrossed[id] = false;
                resetLine();
            }
        }
        else
        {
            print("2 Reset");
            isCrossed[id] = false;
            resetLine();
        }
    }

    /// <summary>
    /// Clears the live line and unblocks every tile that is not in a finished path. It then blocks
    /// the character tiles again, empties crossedIds and returns RunObj to its start position. It
    /// runs after both successful and failed releases.
    /// </summary>
    void resetLine()
    {
        LineTrail.GetComponent<LineRenderer>().positionCount = 0;
        for (int i = 0; i < isCrossed.Length; i++)
        {
            if (!isFinished[i])
            {
                isCrossed[i] = false;
            }
        }
        for (int i = 0; i < avoidIntersect.Length; i++)
        {
            isCrossed[avoidIntersect[i]] = true;
        }
        for (int i = 0; i < crossedIds.Count; i++)
        {
            if (!isFinished[crossedIds[i]])
            {
                isCrossed[crossedIds[i]] = false;
            }
        }
        crossedIds.Clear();
        RunObj.transform.position = RunStartPos;
        LineDrawStarted = false;
    }

    /// <summary>
    /// True when the tile shares a row or a column with lastPlace; distance is not checked here.
    /// From tile 10 ("1-3"), tile 18 ("2-4") differs in both and is refused, while tile 17 ("2-3")
    /// matches the column and passes.
    /// </summary>
    bool checkDiagonal(int id)
    {
        int from_Row = int.Parse(RowsAndColumns[lastPlace].Split('-')[0]);
        int to_Row = int.Parse(RowsAndColumns[id].Split('-')[0]);

        int from_Col = int.Parse(RowsAndColumns[lastPlace].Split('-')[1]);
        int to_Col = int.Parse(RowsAndColumns[id].Split('-')[1]);

        print("Row: " + from_Row + " - " + to_Row + " Column: " + from_Col + " - " + to_Col);
        if (from_Row != to_Row && from_Col != to_Col)
        {
            return false;
        }
        return true;
    }

    bool checkIntersections(int id)
    {
        int from_Row = int.Parse(RowsAndColumns[lastPlace].Split('-')[0]);
        int to_Row = int.Parse(RowsAndColumns[id].Split('-')[0]);
        int from_Col = int.Parse(RowsAndColumns[lastPlace].Split('-')[1]);
        int to_Col = int.Parse(RowsAndColumns[id].Split('-')[1]);
        int checkVal = 0;
        for (int i = Mathf.Min(from_Row, to_Row); i <= Mathf.Min(from_Row, to_Row); i++)
        {
            if (isCrossed[i])
            {
                checkVal++;
            }
        }
        if (checkVal > 0)
        {
            return true;
        }

        return true;
    }

    /// <summary>
    /// True when the row or the column differs by exactly one, without looking at the other
    /// coordinate. From 10 ("1-3"), tile 24 ("3-3") fails because the row differs by 2 and the
    /// column by 0. Tile 18 ("2-4") passes, so callers also need checkDiagonal to refuse diagonal
    /// steps.
    /// </summary>
    bool checkMaxTile(int id)
    {
        int from_Row = int.Parse(RowsAndColumns[lastPlace].Split('-')[0]);
        int to_Row = int.Parse(RowsAndColumns[id].Split('-')[0]);

        int from_Col = int.Parse(RowsAndColumns[lastPlace].Split('-')[1]);
        int to_Col = int.Parse(RowsAndColumns[id].Split('-')[1]);
        if (to_Row == from_Row + 1 || to_Row == from_Row - 1)
        {
            return true;
        }
        else if (to_Col == from_Col + 1 || to_Col == from_Col - 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when the released character's kind equals the kind the drag began on.
    /// </summary>
    bool checkConnection(int id)
    {
        if (curChar == id)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Clears the current level's paths without moving any character. It removes the LINE copies,
    /// clears all flags, blocks the character tiles again and re-enables the colliders of all eight
    /// characters. It depends on MainPlayers having been filled by an earlier LevelSteup.
    /// </summary>
    public void restartLevel()
    {
        GameObject[] GOd = GameObject.FindGameObjectsWithTag("Finish");
        for (int i = 0; i < GOd.Length; i++)
        {
            if (GOd[i].name == "LINE")
            {
                Destroy(GOd[i].gameObject);
            }
        }
        for (int i = 0; i < isFinished.Length; i++)
        {
            isFinished[i] = false;
            isCrossed[i] = false;
        }
        for (int i = 0; i < avoidIntersect.Length; i++)
        {
            isCrossed[avoidIntersect[i]] = true;
        }
        RunObj.transform.position = RunStartPos;
        LineDrawStarted = false;
        for (int i = 0; i < MainPlayers.Length; i++)
        {
            MainPlayers[i].GetComponent<CircleCollider2D>().enabled = true;
        }
        connectCount = 0;
    }
    /// <summary>
    /// Counts up curLevel and builds a fresh level through LevelSteup.
    /// </summary>
    public void nextLevel()
    {
        curLevel++;
        LevelSteup();
    }


    /// <summary>
    /// Counts completed paths up to 4 and invokes onComplete once the count reaches 4, that is,
    /// when the fourth pair is joined.
    /// </summary>
    void checkLevelEnd()
    {
        if (connectCount < 4)
            connectCount++;
        if (connectCount >= 4)
        {
            onComplete.Invoke();
        }
    }
    public int[] RedArr;
    /// <summary>
    /// Picks the required-tile list for the current kind (0 YellowArr, 1 RedArr, 2 BlueArr, 3
    /// PinkArr) and returns true only when every tile in it is crossed. Crossed tiles include
    /// character tiles and finished paths, not just the current drag. An empty list passes, and any
    /// other kind returns false. For example, with RedArr {8, 9}, 8 crossed and 9 not, count is 1
    /// &lt; 2, so the result is false.
    /// </summary>
    bool VerifyPath()
    {
        if (curChar == 1)
        {
            int count = 0;
            for (int i = 0; i < RedArr.Length; i++)
            {
                if (isCrossed[RedArr[i]])
                {
                    count++;
                }
            }

            if (count >= RedArr.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        if (curChar == 0)
        {
            int count = 0;
            for (int i = 0; i < YellowArr.Length; i++)
            {
                if (isCrossed[YellowArr[i]])
                {
                    count++;
                }
            }

            if (count >= YellowArr.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        if (curChar == 2)
        {
            int count = 0;
            for (int i = 0; i < BlueArr.Length; i++)
            {
                if (isCrossed[BlueArr[i]])
                {
                    count++;
                }
            }

            if (count >= BlueArr.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        if (curChar == 3)
        {
            int count = 0;
            for (int i = 0; i < PinkArr.Length; i++)
            {
                if (isCrossed[PinkArr[i]])
                {
                    count++;
                }
            }

            if (count >= PinkArr.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        return false;
    }
    public int[] YellowArr;
    public int[] BlueArr;
    public int[] PinkArr;

    public UnityEvent onComplete;
    public int[] CharRotation;


    /// <summary>
    /// Kind of the character the current drag started on, read by checkConnection and VerifyPath.
    /// </summary>
    int curChar;
    /// <summary>
    /// Set when a drag starts on a character; only then does holding the button extend the path.
    /// </summary>
    bool LineDrawStarted;
    /// <summary>
    /// RunObj's position at Start, restored whenever a drag ends.
    /// </summary>
    Vector3 RunStartPos;
    int lastRand;
}
