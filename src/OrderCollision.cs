/*
 * Holds one integer set by SetNo and returned by GetNo; it starts at zero.
 */
using UnityEngine;

public class OrderCollision : MonoBehaviour
{
    private int no;

    public void SetNo(int n)
    {
        no = n;
    }
    public int GetNo()
    {
        return no;
    }
}
