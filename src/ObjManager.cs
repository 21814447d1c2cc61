/*
 * Carries per-object settings in public fields for other code and records the local position at
 * Start in myStartPos.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjManager : MonoBehaviour
{
    public int myID, myGroup, rewardPrice;
    public Vector3 myStartPos;
    public bool isDragable;
    public GameObject[] myParts;
    public GameObject obj, btn;
    public Image myImg;
    public Animator myAC;
    public ParticleSystem myParticle;


    void Start()
    {
        myStartPos = transform.localPosition;
    }
    void Update()
    {

    }
}
