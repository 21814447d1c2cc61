/*
 * Handles one balloon: a tap pops it and scores by its name. Update destroys it once it floats
 * above topBorder or, after a pop, once its falling food drops below bottomBorder. Every removal
 * also takes it out of balloonMngr.balloonList, so that list matches the live balloons. A balloon
 * named 4 is a bomb that costs a life and clears every balloon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class balloonControl : MonoBehaviour 
{
    TopPanelTailor topPanel;
	public BaloonBurst balloonMngr;
	public GameObject topBorder;
	public GameObject bottomBorder;
	
	private bool isBursted = false;
	public AudioSource Balloonpop;
	public AudioSource BalloonBlast;

	int id;
	float halfHeight = 0f;

	void Start ()
	{
		halfHeight = this.gameObject.GetComponent<SpriteRenderer> ().bounds.size.y / 2f;
        topPanel = GameObject.Find("Top Panel - dummy").GetComponent<TopPanelTailor>();
    }
	void Update ()
	{
		if (this.gameObject.transform.position.y - halfHeight > topBorder.transform.position.y) 
		{
			balloonMngr.balloonList.Remove (this.gameObject);
			Destroy (this.gameObject);
		}
		if (isBursted) 
		{
			// Child 0 is the food, which turns dynamic on pop and falls; the balloon goes once the
			// food is half a height below the border.
			if (this.gameObject.transform.GetChild (0).transform.position.y + halfHeight < bottomBorder.transform.position.y) 
			{
				balloonMngr.balloonList.Remove (this.gameObject);
				Destroy (this.gameObject);
			}
		}
	}

	public void OnMouseDown()
	{
        // Taps are ignored while the object tagged GamePaused reports a pause.
        if (!GameObject.FindGameObjectWithTag("GamePaused").GetComponent<GamePaused>().isGamePaused)
        {
            id = int.Parse(this.gameObject.name);
            int score = 0;
            GameObject food = this.gameObject.transform.GetChild(0).gameObject;
            Vector3 pos = Camera.main.WorldToScreenPoint(food.transform.position);
            balloonMngr.animTxt.transform.position = pos;
            // "99" scores 1, food indexes 0 to 3 score 2 to 5, and any other name scores 0.
            if (id == 99)
            {
                score = 1;
            }
            else if (id == 0)
            {
                score = 2;
            }
            else if (id == 1)
            {
                score = 3;
            }
            else if (id == 2)
            {
                score = 4;
            }
            else if (id == 3)
            {
                score = 5;
            }
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            // Turning the collider off blocks a second tap; the clear color hides the balloon
            // while its food child stays visible.
            this.gameObject.GetComponent<SpriteRenderer>().color = Color.clear;
            if (id != 99)
            {
                // Name 4 takes the bomb path; name 5 pops without score text.
                if (id == 4)
                {
                    balloonMngr.BombBlast(this.gameObject);
                    BalloonBlast.Play();
                    TopPanelTailor.instance.RemoveLife(1);
                    ClearBalloons();
                }
                else
                {
                    isBursted = true;
                    Balloonpop.Play();
                    balloonMngr.balloonPopEffect(balloonMngr.balloonList.IndexOf(this.gameObject));
                    this.gameObject.GetComponent<Rigidbody2D>().simulated = false;
                    food.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                    food.GetComponent<SpriteRenderer>().color = Color.white;
                    if (id == 5)
                    {
                        print("Star");
                    }
                    else
                    {
                        AnimTxt(score);
                    }
                }
            }
            else
            {
                balloonMngr.balloonPopEffect(balloonMngr.balloonList.IndexOf(this.gameObject));
                AnimTxt(score);
                Balloonpop.Play();
            }
        }
	}

	void AnimTxt(int scr)
    {
		balloonMngr.score += scr;
		balloonMngr.animTxt.text = "+" + scr;

        balloonMngr.animTxt.gameObject.SetActive(true);
        // Stops running iTween tweens before the text starts a new rise and fade.
        iTween.Stop();
        TopPanelTailor.instance.updateScore(scr);
        balloonMngr.animTxt.gameObject.moveTo(balloonMngr.animTxt.gameObject, 0, 80, 0.5f);
        // FadeAnimTxt is named as a string here, so renaming it breaks the fade.
        balloonMngr.animTxt.gameObject.ValueUpdate(1f,0f, 0.5f, this.gameObject,"FadeAnimTxt");
	}

	void FadeAnimTxt(float val)
	{
		balloonMngr.animTxt.gameObject.setAlpha (val);
	}

	void ClearBalloons()
	{
		balloonMngr.animTxt.gameObject.setAlpha (0f);
		iTween.Stop ();
		for (int i = 0; i < balloonMngr.balloonList.Count; i++) 
		{
            // Only the first ten balloons get sound and burst effects; all of them are frozen and
            // destroyed, and the list is emptied afterwards.
            if (i < 10)
            {
                balloonMngr.balloonList[i].GetComponent<balloonControl>().Balloonpop.Play();
                balloonMngr.balloonPopEffect(balloonMngr.balloonList.IndexOf(balloonMngr.balloonList[i]));
            }
			balloonMngr.balloonList [i].GetComponent<Rigidbody2D> ().simulated = false;
			Destroy (balloonMngr.balloonList [i]);
		}
		balloonMngr.balloonList.Clear ();
	}
}
