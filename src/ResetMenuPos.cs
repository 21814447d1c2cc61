using UnityEngine;

public class ResetMenuPos : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Clearing the saved key makes later reads return their default value.
		PlayerPrefs.DeleteKey ("MenuXPos");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
