/*
 * Handles the buttons of a controls screen. Each OnClick_ handler plays sound effect 0 and writes
 * a button name and its action into Text1 and Text2. OnClick_Back plays effect 1 and loads the
 * "title" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Introduction : MonoBehaviour
{
    public Text Text1;
    public Text Text2;

    //***********************
    // 効果音
    //***********************
    void Se1(int no)
    {
        // BgmManager is found by name on every call; if no such object exists, the click makes no
        // sound.
        GameObject obj = GameObject.Find("BgmManager");
        if (obj)
        {
            BgmManager bgm = obj.GetComponent<BgmManager>();
            bgm.Se(no);
        }
    }

    public void OnClick_R()
    {
        Se1(0);
        Text1.text = "6. R Button";
        Text2.text = "HighSchool Vision";
    }
    public void OnClick_L()
    {
        Se1(0);
        Text1.text = "7. L Button";
        Text2.text = "Change Action";
    }
    public void OnClick_A()
    {
        Se1(0);
        Text1.text = "4. A Button";
        Text2.text = "Jump";
    }
    public void OnClick_B()
    {
        Se1(0);
        Text1.text = "3. B Button";
        Text2.text = "Grab human / Pick up item";
    }
    public void OnClick_X()
    {
        Se1(0);
        Text1.text = "1. X Button";
        Text2.text = "Crouch / Attack";
    }
    public void OnClick_Y()
    {
        Se1(0);
        Text1.text = "2. Y Button";
        Text2.text = "Action / Talk";
    }
    public void OnClick_Hello()
    {
        Se1(0);
        Text1.text = "5. Action Text";
        Text2.text = "Button Action Tips";
    }
    public void OnClick_Back()
    {
        Se1(1);
        //----------------------------------
        // タイトルシーンに移行する
        //----------------------------------
        SceneManager.LoadScene("title");
    }
}
