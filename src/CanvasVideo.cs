/*
 * On enable, shows only the HairList entry at the static Index and hides the others; on disable,
 * hides them all. Index must lie within the array.
 */
using System;
using UnityEngine;
public class CanvasVideo : MonoBehaviour
{
    public GameObject[] HairList;
    public static int Mode = 0;
    public static int Index = 0;
    void OnEnable()
    {
        for (int i = 0; i < HairList.Length; i++)
        {
            HairList[i].SetActive(false);
        }
        HairList[Index].SetActive(true);

    }

    void OnDisable()
    {
        for (int i = 0; i < HairList.Length; i++)
        {
            HairList[i].SetActive(false);
        }
    }
}
