/*
 * Holds the object being dragged and the two ids parsed from its name, which each CustomDrag
 * writes at drag start.
 */
using System;
using UnityEngine;

public class CustomDragHandler : MonoBehaviour
{
    public GameObject curObj;

    [Header("Default Naming: Split Character '-'")]
    [Header("Index[0] = CurDragID")]
    [Header("Index[1] = GroupID")]
    [Header("Ex: 0-1-hello")]
    [Header("")]
    public int curDragID;
    public int GroupID;

    private void onEnable()
    {
    }

    private void onDisable()
    {
    }
}
