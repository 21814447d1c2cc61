/*
 * Bobs the object in a sine wave around the position taken in Start, vertically when Vertical is
 * set, otherwise horizontally if Horizontal is set.
 */
using UnityEngine;

public class Floating : MonoBehaviour
{

    public float floatSpeed = 2, floatDistance = 0.5f;
    public bool isFloating = true;
    public bool Vertical = true;
    public bool Horizontal;
    float posX;
    float posY;
    void Start()
    {
        posX = this.gameObject.GetPosition().x;
        posY = this.gameObject.GetPosition().y;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFloating)
        {
            if (Vertical)
            {
                // The offset is floatDistance * sin(floatSpeed * t), so the defaults swing ±0.5
                // with a period of about 3.14 s; only the chosen axis is overwritten.
                this.gameObject.SetPosition(this.gameObject.GetPosition().x, posY + floatDistance * Mathf.Sin(floatSpeed * Time.time), this.gameObject.GetPosition().z);
            }
            else if (Horizontal)
            {
                this.gameObject.SetPosition(posX + floatDistance * Mathf.Sin(floatSpeed * Time.time), this.gameObject.GetPosition().y, this.gameObject.GetPosition().z);
            }

        }
    }
}
