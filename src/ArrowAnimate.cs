/*
 * On enable with isColorChange set, Arrow gets ArrowColor and arrowSprs[1]; each frame, while
 * isAnimate is set and Arrow exists, moveToLoop drives it toward moveToObj.
 */
using UnityEngine;

public class ArrowAnimate : MonoBehaviour
{
    public GameObject moveToObj,Arrow;

    public bool isAnimate,isColorChange;
    public float AnimSpeed = 0.3f;
    public Sprite[] arrowSprs;
    public Color ArrowColor;
    void OnEnable()
    {
        if(isColorChange)
        {
             Arrow.SetColor(ArrowColor);
             Arrow.SetSprite(arrowSprs[1],100,true);
        }
    }

    void Update()
    {
      if (isAnimate && Arrow!=null)
      {
        Arrow.moveToLoop(Arrow,moveToObj,AnimSpeed);
      }
      
    }
}
