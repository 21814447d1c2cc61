/*
 * Each call takes the next entry in characterOrder and gives type that character's LipControl and
 * the popup that character's sprite; calls after the last entry do nothing.
 */
using UnityEngine;

public class Popupchange : MonoBehaviour
{
	public void checkCharacter()
	{
		if (charcount < characterOrder.Length)
		{
			type.lipCtrl = lips[characterOrder[charcount]];
			popup.SetSprite(popupSpr[characterOrder[charcount]], 100f, true);
			charcount++;
		}
	}

	public GameObject popup;

	public LipControl[] lips;

	public Sprite[] popupSpr;

	public int[] characterOrder;

	private int charcount;

	public Typewritter type;
}
