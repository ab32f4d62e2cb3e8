/*
 * Relays on-screen pad input through static fields: UI events call Move, Rotate and the press and
 * release methods, which write stick values and button flags that any script can read without a
 * reference to the Pad. The fields are shared by every Pad instance, and Start resets them all to
 * zero or false. The End methods zero the stick values, so a released stick reads as no input.
 */
using UnityEngine;

public class Pad : MonoBehaviour {

    public static float m_InputX = 0;
    public static float m_InputY = 0;

    public static float m_RotationX = 0;
    public static float m_RotationY = 0;


    public static bool bPressX = false;
    public static bool bPressY = false;
    public static bool bPressA = false;


    // Use this for initialization
    void Start () {
        bPressX = false;
        bPressY = false;
        bPressA = false;

        m_InputX = 0;
        m_InputY = 0;

        m_RotationX = 0;
        m_RotationY = 0;
    }

    public void Move(Vector2 move)
    {
        m_InputX = move.x;
        m_InputY = move.y;
    }
    public void MoveEnd()
    {
        m_InputX = 0;
        m_InputY = 0;

    }


    public void Rotate(Vector2 move)
    {

        m_RotationX = move.x;
        m_RotationY = move.y;

    }
    public void RotateEnd()
    {
        m_RotationX = 0;
        m_RotationY = 0;

    }


    public void OnPress_A()
    {
        bPressA = true;
    }


    public void OnUp_A()
    {
        bPressA = false;
    }

    public void OnPress_X()
    {
        bPressX = true;
    }


    public void OnUp_X()
    {
        bPressX = false;
    }

    public void OnPress_Y()
    {
        bPressY = true;
    }


    public void OnUp_Y()
    {
        bPressY = false;
    }
}
