using UnityEngine;

/// <summary>
/// Static counters are shared by every instance of this component, and nothing here resets them.
/// </summary>
public class CommonToolMake : MonoBehaviour
{

    public static int KeyTool = 2;
    public static int processval=0;
    public static int buttonsval1=0;
    public static int chartempId = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void charfun()
    {
        
        // Increments the static counter, so every instance that calls this adds to one shared
        // total.
        chartempId++;
		print("CharTempID-------------->>" + chartempId);
    }
}
