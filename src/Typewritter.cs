/*
 * Types each entry of Dialogues into InfoTxt one word at a time. StartTyping loads
 * Dialogues[InfoStep], and Update reveals floor(timeElapsed × wordsPerSecond) words each frame
 * through GetWords. When the whole line is shown, checkDailogueEnd moves to the next entry and
 * shows continueBtn, or shows NextBtn after the last entry.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;

public class Typewritter : MonoBehaviour {

	public string levelName;
	public Popupchange pop;

	// the text that will be printed on screen letter by letter
	string textShownOnScreen;
	string fullText;

	// text UI component
	public Text InfoTxt;

	// words to be typed
	public string[] Dialogues;

	// speed of typewriter effect
	public float wordsPerSecond = 2;

	// whether the typewriter effect starts on play

	public bool StartOnPlay = true;
	
	public int TypeSoundIndex;

	public LipControl lipCtrl;
	public GameObject continueBtn;
	public GameObject NextBtn;

	public bool isPaused;
    public bool EnableSound;
    public bool isConversation;
	public UnityEvent onPaused;

	private float timeElapsed = 0;

	bool istyping = false;

	int InfoStep = 0;

    void Start()
    {
        CommonManager.isCleanPopUp[3] = true;

        if (StartOnPlay)
        {
            StartTyping();
        }
		CommonManager.FinalMuiscScene = true;

    }

    public void StartTyping()
    {
        if (isConversation)
        {
            pop.checkCharacter();
        }
        // continueBtn stays hidden while a line is being typed.
        if (continueBtn.activeSelf)
        {
            continueBtn.SetActive(false);
        }
		if (lipCtrl != null)
        {
            lipCtrl.StartAnim();
        }
		fullText = string.Empty;
		textShownOnScreen = string.Empty;
		fullText = Dialogues[InfoStep];
		istyping = true;
		timeElapsed = 0;
		// The repeat period is the current frame's delta time times ten; GetWords cancels the
		// repeat when the line is complete.
		InvokeRepeating("typeSound", 0f, Time.deltaTime * 10);
	}

	void Update()
	{
		if (istyping)
		{
			timeElapsed += Time.deltaTime;

			// e.g. at wordsPerSecond 2, 1.6 s in gives floor(3.2) = 3 words.
			textShownOnScreen = GetWords(fullText, Mathf.FloorToInt(timeElapsed * wordsPerSecond));


            InfoTxt.text = textShownOnScreen;

		}
	}

	void typeSound()
	{
		if (EnableSound)
		{


		}
	}

    /// <summary>
    /// Counts spaces and returns the text before the space that brings the count to zero, e.g. "a b
    /// c" with 2 returns "a b" and with 0 returns ""; a count of 3 or more returns the whole text
    /// and ends the line.
    /// </summary>
    string GetWords(string text, int wordCount)
    {
        int words = wordCount;

        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == ' ')
            {
                words--;
            }

            if (words <= 0)
            {
                return text.Substring(0, i);
            }
        }
        CancelInvoke("typeSound");

        checkDailogueEnd();

        return text;
    }
	
	void checkDailogueEnd() {
		// InfoStep advances here, so the next StartTyping shows the next dialogue.
		InfoStep++;

		istyping=false;
		if (lipCtrl != null) {
			lipCtrl.StopAnimation();
		}
		if (InfoStep >= Dialogues.Length)
		{

			NextBtn.SetActive(true);

            if (levelName == "1")
            {
				print("Update");
            }
            if (levelName == "4")
            {

				print("Update");
            }

        }
    else
    {

            continueBtn.SetActive(true);
		
		}
		
		
	}
}
