/*
 * Sets up one object from a saved grade. The grade is read from PlayerPrefs under the LevelMode
 * key and picks the sprite, position, visibility, drag state and colour for that grade from
 * parallel arrays, skipping any array left empty.
 */
using UnityEngine;

public class GradeControl : MonoBehaviour
{
    public string LevelMode;
    public bool[] isVisible;
    public bool[] isEnable;
    public Sprite[] mySprs;
    public GameObject[] myPoses;
    public Color[] myClrs;

    int grade;
    void Start()
    {
        // With no saved value the grade is 2, so each non-empty array needs at least three
        // entries, and its third entry is used.
        grade = PlayerPrefs.GetInt(LevelMode, 2); //2 is the default grade
        InitSetup();
    }

    public void InitSetup()
    {
        if (mySprs.Length > 0 && mySprs[grade] != null)
        {
            gameObject.SetSprite(mySprs[grade]);
        }

        if (myPoses.Length > 0 && myPoses[grade] != null)
        {
            gameObject.SetPosition(myPoses[grade]);
        }

        if (isVisible.Length > 0)
        {
            gameObject.SetActive(isVisible[grade]);
        }

        if (isEnable.Length > 0)
        {
            gameObject.EnableDrag(isEnable[grade]);
        }

        if (myClrs.Length > 0)
        {
            gameObject.SetColor(myClrs[grade]);
        }
    }
}
