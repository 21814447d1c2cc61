using UnityEngine;

public class Popupchange : MonoBehaviour
{
	public void checkCharacter()
	{
		// Each call advances to the next character in characterOrder. Calls after the last one do
		// nothing.
		if (this.charcount < this.characterOrder.Length)
		{
			this.type.lipCtrl = this.lips[this.characterOrder[this.charcount]];
			ExtensionMethods.SetSprite(this.popup, this.popupSpr[this.characterOrder[this.charcount]], 100f, true);
			this.charcount++;
		}
	}

	public GameObject popup;

	public LipControl[] lips;

	public Sprite[] popupSpr;

	public int[] characterOrder;

	private int charcount;

	public Typewritter type;
}
