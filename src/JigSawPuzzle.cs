/*
 * Runs a 25-piece picture puzzle. One of four picture sets is chosen at random, the board tiles
 * start hidden, and the player drags scrambled pieces onto them. A piece dropped close enough to
 * the tile with the same number reveals that tile, hides itself and adds one to Tempcount; at 25,
 * the finish buttons appear. BeginTileDrag, OnTileDrag and EndDrag share CurObj, Pos and the saved
 * parent, so each drag must call them in that order.
 */
using UnityEngine;

public class JigSawPuzzle : MonoBehaviour {

	public GameObject[] Tiles;
	public GameObject[] TileScramble;
	public Sprite[] ClueImageSpr;
	public Sprite[] TilesSpr;
	public Sprite[] TileScrambleSpr;
	public  GameObject cluePictures;
    public GameObject DoneBtn;
    public GameObject MoregamesBtn;
    public GameObject NextBtn;
    public GameObject CurObj;
    public GameObject HAd;
    public int CurDragId;
    public int TableTileId;
	public int cluePicId;
	public int Tempcount;
    public float HitValue;
    Vector3 Pos;
    public Transform outerParent;
    int ChildIndex;
    Transform temparent;

    void Start () {
        DoneBtn.SetActive(false);
        MoregamesBtn.SetActive(false);
        NextBtn.SetActive(false);
        randomPictures ();
		IntLevel ();
	}
	void IntLevel(){

		for (int i = 0; i < Tiles.Length; i++) {
			Tiles [i].SetActive (false);
		}
	}
	void randomPictures()
	{
		// Integer Random.Range leaves out the maximum, so rand is 0 to 3; set n uses sprites from
		// index n × 25, so set 2 uses TilesSpr[50] to TilesSpr[74].
		int rand = UnityEngine.Random.Range(0,4);
		print(rand);
		cluePictures.SetSprite( ClueImageSpr [rand],100,true);

		for (int i = 0; i < Tiles.Length; i++) {
			if (rand == 0) {
                Tiles[i].SetSprite(TilesSpr[i], 100, true);
                TileScramble[i].SetSprite(TileScrambleSpr[i], 100, true);

            } else if (rand == 1) {
				cluePictures.SetSprite (ClueImageSpr [rand], 100, true);
				Tiles [i].SetSprite (TilesSpr [i + 25], 100, true);
				TileScramble [i].SetSprite (TileScrambleSpr [i + 25], 100, true);

			} else if (rand == 2) {

				Tiles [i].SetSprite (TilesSpr [i + 50], 100, true);
				TileScramble [i].SetSprite (TileScrambleSpr [i + 50], 100, true);

			} else if (rand == 3) {

				Tiles [i].SetSprite (TilesSpr [i + 75], 100, true);
				TileScramble [i].SetSprite (TileScrambleSpr [i + 75], 100, true);

			} else if (rand == 4) {
				cluePictures.SetSprite (ClueImageSpr [1], 100, true);
				Tiles [i].SetSprite (TilesSpr [i + 25], 100, true);
				TileScramble [i].SetSprite (TileScrambleSpr [i + 25], 100, true);

			}
		}
	}

    public void BeginTileDrag(GameObject obj)
    {
        CurObj = obj;
        // The text after the first dash in the piece's name must parse as an integer, and that
        // number is also the index into Tiles.
        CurDragId = int.Parse(CurObj.name.Split('-')[1]);
        Pos = CurObj.transform.position;
        if (outerParent != null)
        {
            temparent = CurObj.transform.parent;
         
            ChildIndex = CurObj.transform.GetSiblingIndex();
            // While dragging, the piece sits under outerParent; EndDrag puts back its old parent
            // and sibling index.
            CurObj.transform.SetParent(outerParent);
        }
    }
    public void OnTileDrag()
    {
        CurObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
    }
    public void EndDrag()
    {
        float distance = Vector3.Distance(CurObj.transform.position, Tiles[CurDragId].transform.position);
        if (distance < HitValue)
        {
            TableTileId = int.Parse(Tiles[CurDragId].name.Split('-')[1]);
            print(CurDragId);
            // The board tile's own name must carry the same number as the piece.
            if (TableTileId == CurDragId)
            {
                SettingsManager.Instance.DropSnd();
                Tiles[CurDragId].SetActive(true);
                CurObj.SetActive(false);
                Tempcount++;
            }
        }
        else
        {
            // A piece dropped too far away snaps back to where the drag began.
            CurObj.transform.position = Pos;
        }
        // 25 is the tile count of one picture set.
        if (Tempcount == 25)
        {
            print("puzzleFinished");
            if (HAd != null)
            {
                HAd.SetActive(true);
            }
            DoneBtn.SetActive(true);
            MoregamesBtn.SetActive(true);           
        }
        if (outerParent != null)
        {

            CurObj.transform.SetParent(temparent);
            CurObj.transform.SetSiblingIndex(ChildIndex);
        }
    }
}
