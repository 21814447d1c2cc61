/*
 * Runs a drag-and-drop step in which a proxy, RunObj, is dropped near hidden targets to reveal
 * them. Start hides every target and, when IsDefaultStart is set, calls popUp. After 1.5 seconds
 * it enables dragging of DragObj and shows a hand hint toward the first target. BeginDrag, OnDrag
 * and EndDrag are called in that order for each drag, because EndDrag reads the RunObj position
 * that OnDrag keeps at the pointer.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class allInjuryscript2 : MonoBehaviour
{
    public GameObject Hand, RunObj, DragObj;
    public GameObject[] DragEndObects;
    public Sprite Dragspr;
    GameObject CurObj;
    public int CurDragId;
    /// <summary>
    /// A drop counts only when RunObj is closer than this world distance to a target; the bound is
    /// exclusive.
    /// </summary>
    public float HitValue;
    int TempCount;
    public string levelname;
    Vector3 Pos;
    public UnityEvent OnComplete;
    public bool IsDefaultStart;

    void Start()
    {
        for (int i = 0; i < DragEndObects.Length; i++)
        {
            DragEndObects[i].SetActive(false);
        }
        if (IsDefaultStart)
        {
            gameObject.popUp();
            Invoke(nameof(InitalStart), 1.5f);
        }
    }
    void InitalStart()
    {
        DragObj.EnableDrag(true);
        Hand.SetActive(true);
        Hand.arrowhandAnim(DragObj, DragEndObects[0]);
    }

    void LevelFinished()
    {
        print("TempCount------->"+TempCount);
        // EndDrag skips targets that are already active, so each target adds to TempCount once;
        // with three targets, OnComplete fires on the third successful drop.
        if (TempCount >= DragEndObects.Length)
        {
            print("over");
            OnComplete.Invoke();
        }
    }
    public void BeginDrag(GameObject obj)
    {
        Hand.SetActive(false);
        CurObj = obj;
        Pos = CurObj.transform.position;
        RunObj.SetActive(true);
        if (Dragspr != null)
        {
            RunObj.SetPosition(CurObj);
            RunObj.SetSprite(Dragspr);
        }
        if (levelname == "Lab")
        {
            CurObj.setAlpha(0);
        }
    }
    public void OnDrag()
    {
        RunObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
    }
    public void EndDrag()
    {
        for (int i = 0; i < DragEndObects.Length; i++)
        {
            float dist = Vector3.Distance(RunObj.transform.position, DragEndObects[i].transform.position);
            print(dist);
            if (dist < HitValue && !DragEndObects[i].activeSelf)
            {
                RunObj.SetActive(false);
                DragEndObects[i].SetActive(true);
                RunObj.SetActive(false);
                SettingsManager.Instance.DropSnd();
                TempCount++;
                LevelFinished();
                break;
            }
        }
        RunObj.SetActive(false);
        if (levelname == "Lab")
        {
            CurObj.setAlpha(1);
        }
    }
}
