using UnityEngine;

/// <summary>
/// The volleyball: isComp is set while the ball is right of the centerPos marker, on the computer
/// slime's side.
/// </summary>
public class Ball : MonoBehaviour
{
    public GameObject centerPos;
    public bool isComp;

    void Update()
    {
        isComp = transform.position.x > centerPos.transform.position.x;
    }
}
