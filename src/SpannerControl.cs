/*
 * Drives a step where a spanner is dragged onto screws. Start pops the panel up and shows a hand
 * hint toward the first screw. A drop within one unit of an unstarted spanner animation hides the
 * spanner and plays that animation; one second later ChangeSprs swaps the matching screw sprite.
 * ChangeSprs returns the spanner until count reaches the number of animations, then invokes
 * OnComplete.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class SpannerControl : MonoBehaviour
{
    public GameObject spanner, curobj, Hand;
    public GameObject[] spannerAnim, Screw;
    public Sprite[] ScrewSprs;
    public bool[] isScrewStart;
    public UnityEvent OnComplete;

    private Vector3 pos;
    private int val, count;

    private void Start()
    {
        gameObject.popUp(0, 0.6f);
        Hand.arrowhandAnim(spanner, Screw[0]);
    }

    private void Update()
    {

    }

    private void spannerTool()
    {
        spanner.EnableDrag(true);
    }

    public void BeginDrag(GameObject obj)
    {
        Hand.HideHand();
        curobj = obj;
        pos = curobj.transform.position;
    }
    public void onDrag()
    {
        curobj.getMousePosition();
    }

    public void EndDrag()
    {
        for (int i = 0; i < spannerAnim.Length; i++)
        {
            float dist = curobj.getDistance(spannerAnim[i]);
            // isScrewStart must be at least as long as spannerAnim, and Screw and ScrewSprs are
            // read with the same index.
            if (dist < 1f && !isScrewStart[i])
            {
                 curobj.SetActive(false);
                isScrewStart[i] = true;
                spannerAnim[i].SetActive(true);
                val = i;
                count++;
                Invoke(nameof(ChangeSprs), 1);
            }
        }
        curobj.transform.position = pos;
    }

    void ChangeSprs() {
        if (count < spannerAnim.Length) {
            spannerAnim[val].SetActive(false);
            Screw[val].SetSprite(ScrewSprs[val]);
            curobj.SetActive(true);
            curobj.transform.position = pos;
        }
        else {
            spannerAnim[val].SetActive(false);
            Screw[val].SetSprite(ScrewSprs[val]);
            curobj.SetActive(false);
            OnComplete.Invoke();
        }
    }
}
