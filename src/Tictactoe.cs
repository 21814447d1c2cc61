/*
 * Runs a tic-tac-toe round between the player and a computer opponent on nine cells numbered 0–8,
 * row by row. The player picks a symbol in a popup. playGame then marks the tapped cell and
 * ChecKLogic looks for a line or a draw. If the round goes on and it is the computer's turn,
 * AIPlayEasy plays after a short random delay and calls ChecKLogic in turn. The board is kept
 * twice: isPlaced flags occupied cells, and Matrix1 holds "row-col" strings that gain
 * "-index-symbol" once a cell is filled. Isplayer decides whose turn it is and also who is
 * credited with a completed line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ticTactoe : MonoBehaviour {
	/// <summary>
	/// Each entry starts as "row-col" and becomes, for example, "1-2-5-X" when filled, so
	/// Split('-')[3] gives the symbol.
	/// </summary>
	public string[] Matrix1 = new string[9];
	public GameObject board;
	public GameObject PopupBox;
	public GameObject nextBtn;
	public Sprite[] XandOSpr;
	public GameObject[] XandO;
	public GameObject[] WinLine;
	public Text wishTxt= null;
	bool IsXselected = false;
	bool IsOselected = false;
	/// <summary>
	/// True while the player may move; it is cleared before the player's ChecKLogic call and set
	/// before the computer's.
	/// </summary>
	private bool Isplayer;
	/// <summary>
	/// False until a computer turn finds the centre taken; after that, every computer turn uses the
	/// win, block and response-table logic.
	/// </summary>
	private bool compMove;
	public bool[] isPlaced = new bool[9];
	private int count;
	private int tempInt;

	void Start () {
		StartGame ();
	}
	/// <summary>
	/// Shows the symbol popup; cell dragging stays disabled until SelectX or SelectO turns it back
	/// on.
	/// </summary>
	public void StartGame(){
		compMove = false;
		for(int i = 0;i<isPlaced.Length;i++){	
			isPlaced[i] = false;
		}
		for(int i = 0;i<WinLine.Length;i++){	
			WinLine[i].SetActive (false);
		}
		nextBtn.SetActive (false);
		Starttictoe ();
		StartPopUp ();
	}

	/// <summary>
	/// Starts another round that keeps the earlier symbol choice, skips the popup and lets the
	/// player move at once.
	/// </summary>
	public void Restart(){
		Isplayer = true;
		compMove = false;
		count = 0;
		for(int i = 0;i<isPlaced.Length;i++){	
			isPlaced[i] = false;
		}
		for(int i = 0;i<WinLine.Length;i++){
			WinLine[i].SetActive (false);
		}
		nextBtn.SetActive (false);
		Starttictoe ();

		for(int i = 0;i<XandO.Length;i++){	
			XandO [i].EnableDrag (true);
		}
	}

	void Starttictoe(){
		for(int i = 0;i<XandO.Length;i++){	
			XandO [i].GetComponent<Image>().enabled = false;
		}

		for(int i = 0;i<XandO.Length;i++){	
			XandO [i].EnableDrag (false);
		}

		// Cell a = 3*i + j, so cell 5 gets "1-2".
		int a = 0;
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				Matrix1[a] = i + "-" + j;
				a++;
			}
		}
	}

	void StartPopUp(){
		PopupBox.SetActive (true);
		PopupBox.popUp (0f, 1f, 1f);
	}

	public void SelectX(){
		IsXselected = true;
		IsOselected = false;
		PopupBox.popUp (1f, 0f, 1f);
		Isplayer = true;
		for (int i = 0; i < XandO.Length; i++) {
			XandO [i].EnableDrag (true);
		}
	}

	public void SelectO(){
		IsOselected = true;
		IsXselected = false;
		PopupBox.popUp (1f, 0f, 1f);
		Isplayer = true;
		for (int i = 0; i < XandO.Length; i++) {
			XandO [i].EnableDrag (true);
		}
	}

	/// <summary>
	/// Response cells chosen from the player's last cell when the computer can neither win nor
	/// block.
	/// </summary>
	public int[] d5=new int[3];

    /// <summary>
    /// Output of checkWinningMoveComp and CompBlock, read only when they return true.
    /// </summary>
    int compWinMovePlace;

	public void playGame(GameObject obj){
		
		// The cell object's name must be its index, 0 to 8; otherwise int.Parse throws.
		int a = int.Parse (obj.name);
		if(!isPlaced[a] && Isplayer){

		if(IsXselected){
				obj.EnableDrag (false);
			obj.GetComponent<Image> ().sprite = XandOSpr [0];
				obj.GetComponent<Image> ().enabled = true;
			isPlaced [a] = true;
			Matrix1[a] = Matrix1[a] + '-' +a +"-" +"X";
			// Cleared before ChecKLogic so that a line found now counts as a player win, and a
			// move that completes no line hands the turn to the computer.
			Isplayer = false;
			ChecKLogic ("X",a);
				count++;
		}else if(IsOselected){
				obj.EnableDrag (false);
				obj.GetComponent<Image> ().sprite = XandOSpr [1];
				obj.GetComponent<Image> ().enabled = true;
			isPlaced [a] = true;
			Matrix1[a] = Matrix1[a] +  '-' +a + '-'+"O";
			Isplayer = false;
			ChecKLogic ("O",a);
				count++;
			}
		}
	}

	void ChecKLogic(string s,int n){
		// Null for empty cells, otherwise the symbol at Split index 3, so an empty cell never
		// equals s.
		string[] temp = new string[9]; 
		for (int i = 0; i < 9; i++) {
			if (Matrix1 [i].Split ('-').Length > 3) {
				temp [i] = Matrix1 [i].Split ('-') [3];
			}
		}

		// Lines are checked as diagonals, then rows, then columns, and the first group holding a
		// full line returns before the draw checks. WinLine indices 0–1 are diagonals, 2–4 rows
		// and 5–7 columns.
		if (isPlaced[0] && isPlaced[4] && isPlaced[8] || isPlaced[2] && isPlaced[4] && isPlaced[6] ) {
			if (temp [0] == s && temp [4] == s && temp [8] == s || temp [2] == s && temp [4] == s && temp [6] == s) {
				if (temp [0] == s && temp [4] == s && temp [8] == s) {
					winStroke (0);
				} else {
					winStroke (1);
				}
				return;
			}
		}
		if (isPlaced[0] && isPlaced[1] && isPlaced[2] || isPlaced[3] && isPlaced[4] && isPlaced[5] || isPlaced[6] && isPlaced[7] && isPlaced[8] ) {
			if (temp [0] == s && temp [1] == s && temp [2] == s || temp [3] == s && temp [4] == s && temp [5] == s || temp [6] == s && temp [7] == s && temp [8] == s) {
				if (temp [0] == s && temp [1] == s && temp [2] == s) {
					winStroke (2);
				} 
				if (temp [3] == s && temp [4] == s && temp [5] == s) {
					winStroke (3);
				} 
				if (temp [6] == s && temp [7] == s && temp [8] == s) {
					winStroke (4);
				}
				return;
			}
		}
		if (isPlaced[0] && isPlaced[3] && isPlaced[6] || isPlaced[1] && isPlaced[4] && isPlaced[7] || isPlaced[2] && isPlaced[5] && isPlaced[8] ) {
			if (temp [0] == s && temp [3] == s && temp [6] == s || temp [1] == s && temp [4] == s && temp [7] == s || temp [2] == s && temp [5] == s && temp [8] == s) {
				if (temp [0] == s && temp [3] == s && temp [6] == s) {
					winStroke (5);
				} 
				if (temp [1] == s && temp [4] == s && temp [7] == s) {
					winStroke (6);
				} 
				if (temp [2] == s && temp [5] == s && temp [8] == s) {
					winStroke (7);
				}
				return;
			}
		}

		// After the player's move with a free cell left, the computer replies after 0.5 to 0.8
		// seconds; a full board with no line is a draw.
		if(!Isplayer){
				if (!isPlaced[0] || !isPlaced[1] || !isPlaced[2] || !isPlaced[3] || !isPlaced[4] || !isPlaced[5] || !isPlaced[6] || !isPlaced[7] || !isPlaced[8]) {
					StartCoroutine (AIPlayEasy (n, Random.Range (0.5f, 0.8f)));
				}else{
					print("match dra");
					wishTxt.text = "Match dra";
					nextBtn.SetActive (true);
		}
		} else {
			// After the computer's move, only a full board ends the round as a draw; otherwise the
			// player moves next.
			if (isPlaced[0] && isPlaced[1] && isPlaced[2] && isPlaced[3] && isPlaced[4] && isPlaced[5] && isPlaced[6] && isPlaced[7] && isPlaced[8] ) {
				print("match dra");
				wishTxt.text = "Match dra";
				nextBtn.SetActive (true);
			}
		}
	}
		

	/// <summary>
	/// Plays one computer move after waiting sec seconds, where playerCell is the cell the player
	/// just filled. The computer takes X unless the player chose X.
	/// </summary>
	IEnumerator AIPlayEasy(int playerCell,float sec){
		yield return new WaitForSeconds (sec);
		if (!compMove) {
			// With the centre already taken, this switches to the strategic branch and reruns it
			// at once with no delay.
			if (isPlaced [4]) {
				compMove = true;
				StartCoroutine (AIPlayEasy (playerCell, 0f));
			} else {
				// The opening move takes the centre. compMove stays false, so the next call
				// reaches the strategic branch only through the isPlaced[4] test above.
				int n = 4;
				isPlaced [n] = true;
				if (!IsXselected) {
					XandO [n].GetComponent<Image> ().sprite = XandOSpr [0];
					Matrix1 [n] = Matrix1 [n] + '-' + n + "-" + "X";
					Isplayer = true;
					ChecKLogic ("X", n);
					count++;
				} else {
					XandO [n].GetComponent<Image> ().sprite = XandOSpr [1];
					Matrix1 [n] = Matrix1 [n] + '-' + n + '-' + "O";
					Isplayer = true;
					ChecKLogic ("O", n);
					count++;
				}
				XandO [n].EnableDrag (false);
				XandO [n].GetComponent<Image> ().enabled = true;
			}
		} else {
			int w = 0;
			// Priority: complete the computer's own diagonal through the centre, then block the
			// player, then fall back to the response table.
			if (checkWinningMoveComp ()) {
				w = compWinMovePlace;
			} else if (CompBlock ()) {
				w = compWinMovePlace;
			} else {
				// Candidates for each player cell, tried in order: a player at 0 uses {1,4,3}, so
				// the computer takes 1 if free, else 4, else 3.
				int[] d1= {1,4,3};
				int[] d2 = {1,4,5};
				int[] d3 = {3,4,7};
				int[] d4 = {5,4,7};
				int[] d6 = {0,2,4};
				int[] d7 = {0,6,4};
				int[] d8 = {2,8,4};
				int[] d9= {6,8,4};
				if(playerCell != 4){
					if(playerCell==0){
						d5 = d1;
					}else if(playerCell ==2){
						d5= d2;
					}else if(playerCell ==6){
						d5 = d3;
					}else if(playerCell ==8){
						d5 = d4;
					}else if(playerCell ==1){
						d5 = d6;
					}else if(playerCell ==3){
						d5 = d7;
					}else if(playerCell ==5){
						d5 = d8;
					}else if(playerCell ==7){
						d5 = d9;
					}
					if(!isPlaced[d5[0]] || !isPlaced[d5[1]] || !isPlaced[d5[2]]){
                        if (!isPlaced[d5[0]])
                        {
                            w = d5[0];
                        }else if (!isPlaced[d5[1]])
                        {
                            w = d5[1];
                        }else if (!isPlaced[d5[2]])
                        {
                            w = d5[2];
                        }
                    }else{
						// All three candidates are taken, so random cells are drawn until a free
						// one turns up. Range(0, 9) yields 0–8, and ChecKLogic only starts this
						// coroutine when a cell is free, so the loop ends.
						while(isPlaced[w]){
							w = Random.Range (0, 9);
							print("w2"+w);
						}
					}
					}else{
					// The player took the centre, so 4 is occupied and the loop always draws at
					// least one random cell.
					w = 4;
						while(isPlaced[w]){
							w = Random.Range (0, 9);
						print("w3"+w);
						}
				}
			}

            // Isplayer is set true before ChecKLogic so that a line completed here counts as the
            // player's loss.
            isPlaced [w] = true;
			if (!IsXselected) {
				XandO [w].GetComponent<Image> ().sprite = XandOSpr [0];
				Matrix1 [w] = Matrix1 [w] + '-' + w + "-" + "X";
				Isplayer = true;
				ChecKLogic ("X", w);
					count++;
			} else {
				XandO [w].GetComponent<Image> ().sprite = XandOSpr [1];
				Matrix1 [w] = Matrix1 [w] + '-' + w + '-' + "O";
				Isplayer = true;
				ChecKLogic ("O", w);
					count++;
			}
			XandO [w].EnableDrag (false);
			XandO [w].GetComponent<Image> ().enabled = true;
		}
	}

	/// <summary>
	/// Looks for a computer win only on the two diagonals: if the centre and one corner hold the
	/// computer's symbol, the target is the opposite corner. The first matching pair decides the
	/// result, even when its target is taken.
	/// </summary>
	bool checkWinningMoveComp(){
		string nextsel = string.Empty;
		if (IsXselected) {
			nextsel = "O";
		} else {
			nextsel = "X";
		}

		string[] temp = new string[9]; 
		for (int i = 0; i < 9; i++) {
			if (Matrix1 [i].Split ('-').Length > 3) {
				temp [i] = Matrix1 [i].Split ('-') [3];
			}
		}

		if (isPlaced[4] && isPlaced[0] || isPlaced[4] && isPlaced[2] || isPlaced[4] && isPlaced[6] || isPlaced[4] && isPlaced[8] ) { 
			
			if (temp [4] == nextsel && temp [0] == nextsel) {
				if (!isPlaced [8]) {
					compWinMovePlace = 8;
					return true;
				} else {
					return false;
				}
			} else if (temp [4] == nextsel && temp [2] == nextsel) {
				if (!isPlaced [6]) {
					compWinMovePlace = 6;
					return true;
				} else {
					return false;
				}
			} else if (temp [4] == nextsel && temp [6] == nextsel) {
				if (!isPlaced [2]) {
					compWinMovePlace = 2;
					return true;
				} else {
					return false;
				}
			} else if (temp [4] == nextsel && temp [8] == nextsel) {
				if (!isPlaced [0]) {
					compWinMovePlace = 0;
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// a selects the WinLine stroke; all cell drags are disabled and the next button is shown.
	/// Isplayer true means the computer made the line, which costs a life; otherwise the player
	/// scores 10.
	/// </summary>
	void winStroke(int a){
		WinLine [a].SetActive (true);
		XandO.EnableDrag (false);
		nextBtn.SetActive (true);
		if (Isplayer) {
			print ("U Loose");
			wishTxt.text = "you Loose";
			TopPanelTailor.instance.RemoveLife (1);

		} else {
			print ("U Win");
			wishTxt.text = "you Win";
			TopPanelTailor.instance.updateScore (10);
		}
	}

	/// <summary>
	/// Finds a cell that stops the player completing a line and stores it in compWinMovePlace. The
	/// groups are exclusive: if any corner pairs with a filled centre, only diagonals are tested;
	/// else if two cells of a row are filled, only rows are tested; else columns. Within a group,
	/// the first matching pair decides.
	/// </summary>
	bool CompBlock(){
		string a = string.Empty;
		if(IsXselected){
			a = "X";
		}else{
			a = "O";
		}
		string[] temp = new string[9]; 
		for (int i = 0; i < 9; i++) {
			if (Matrix1 [i].Split ('-').Length > 3) {
				temp [i] = Matrix1 [i].Split ('-') [3];
			}
		}

		if (isPlaced[4] && isPlaced[0] || isPlaced[4] && isPlaced[2] || isPlaced[4] && isPlaced[6] || isPlaced[4] && isPlaced[8] ) { 
			if (temp [4] == a && temp [0] == a) {
				if (!isPlaced [8]) {
					compWinMovePlace = 8;
					return true;
				} else {
					return false;
				}
			} else if (temp [4] == a && temp [2] == a) {
				if (!isPlaced [6]) {
					compWinMovePlace = 6;
					return true;
				} else {
					return false;
				}
			} else if (temp [4] == a && temp [6] == a) {
				if (!isPlaced [2]) {
					compWinMovePlace = 2;
					return true;
				} else {
					return false;
				}
			} else if (temp [4] == a && temp [8] == a) {
				if (!isPlaced [0]) {
					compWinMovePlace = 0;
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		}else if (isPlaced[0] && isPlaced[1] || isPlaced[1] && isPlaced[2] || isPlaced[0] && isPlaced[2] || isPlaced[3] && isPlaced[4] || isPlaced[4] && isPlaced[5] || isPlaced[3] && isPlaced[5] || isPlaced[6] && isPlaced[7] || isPlaced[7] && isPlaced[8] || isPlaced[8] && isPlaced[6] ) {
			if (temp [0] == a && temp [1] == a) {
				if (!isPlaced [2]) {
					compWinMovePlace = 2;
					return true;
				} else {
					return false;
				}
			} else if (temp [1] == a && temp [2] == a) {
				if (!isPlaced [0]) {
					compWinMovePlace = 0;
					return true;
				} else {
					return false;
				}
			} else if (temp [0] == a && temp [2] == a) {
				if (!isPlaced [1]) {
					compWinMovePlace = 1;
					return true;
				} else {
					return false;
				}
			} else if (temp [3] == a && temp [4] == a) {
				if (!isPlaced [5]) {
					compWinMovePlace = 5;
					return true;
				} else {
					return false;
				}
			}else if (temp [4] == a && temp [5] == a) {
				if (!isPlaced [3]) {
					compWinMovePlace = 3;
					return true;
				} else {
					return false;
				}
			} else if (temp [3] == a && temp [5] == a) {
				if (!isPlaced [4]) {
					compWinMovePlace = 4;
					return true;
				} else {
					return false;
				}
			}else if (temp [6] == a && temp [7] == a) {
				if (!isPlaced [8]) {
					compWinMovePlace = 8;
					return true;
				} else {
					return false;
				}
			} else if (temp [7] == a && temp [8] == a) {
				if (!isPlaced [6]) {
					compWinMovePlace = 6;
					return true;
				} else {
					return false;
				}
			} else if (temp [8] == a && temp [6] == a) {
				if (!isPlaced [7]) {
					compWinMovePlace = 7;
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		}else if (isPlaced[0] && isPlaced[3] || isPlaced[3] && isPlaced[6] || isPlaced[6] && isPlaced[0] || isPlaced[1] && isPlaced[4] || isPlaced[4] && isPlaced[7] || isPlaced[7] && isPlaced[1] || isPlaced[2] && isPlaced[5] || isPlaced[5] && isPlaced[8] || isPlaced[8] && isPlaced[2] ) {
			if (temp [0] == a && temp [3] == a) {
				if (!isPlaced [6]) {
					compWinMovePlace = 6;
					return true;
				} else {
					return false;
				}
			} else if (temp [3] == a && temp [6] == a) {
				if (!isPlaced [0]) {
					compWinMovePlace = 0;
					return true;
				} else {
					return false;
				}
			} else if (temp [6] == a && temp [0] == a) {
				if (!isPlaced [3]) {
					compWinMovePlace = 3;
					return true;
				} else {
					return false;
				}
			} else if (temp [1] == a && temp [4] == a) {
				if (!isPlaced [7]) {
					compWinMovePlace = 7;
					return true;
				} else {
					return false;
				}
			}else if (temp [4] == a && temp [7] == a) {
				if (!isPlaced [1]) {
					compWinMovePlace = 1;
					return true;
				} else {
					return false;
				}
			} else if (temp [7] == a && temp [1] == a) {
				if (!isPlaced [4]) {
					compWinMovePlace = 4;
					return true;
				} else {
					return false;
				}
			}else if (temp [2] == a && temp [5] == a) {
				if (!isPlaced [8]) {
					compWinMovePlace = 8;
					return true;
				} else {
					return false;
				}
			} else if (temp [5] == a && temp [8] == a) {
				if (!isPlaced [2]) {
					compWinMovePlace = 2;
					return true;
				} else {
					return false;
				}
			} else if (temp [8] == a && temp [2] == a) {
				if (!isPlaced [5]) {
					compWinMovePlace = 5;
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		}else{
			return false;
		}
	}

}
