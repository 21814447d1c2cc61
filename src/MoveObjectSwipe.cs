using UnityEngine;

public class MoveObjectSwipe : MonoBehaviour
{
    public bool lockX, lockY;
    bool isDragging;
    float startX;
    float startY;

    // Start is called before the first frame update
    void Start()
    {
        if(lockX || lockY)
        {
            // The start position is read after 0.3 s so other setup can place the object first;
            // without a lock the starts stay 0.
            Invoke("getX", 0.3f);
        }
    }

    void getX()
    {
        startX = transform.position.x;
        startY = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            isDragging = true;
        }
        else
        {
            isDragging = false;
        }
        if (isDragging)
        {
            // While any press is held, the object jumps to the pointer, not moved by a drag
            // offset.
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (lockX)
            {
                pos.x = startX;
            }
            if(lockY)
            {
                pos.y = startY;
            }
            transform.position = pos;
        }
    }
}
