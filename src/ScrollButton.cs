/*
 * Runs the in-game phone menu. Start fills a scroll list with 101 student entries, each labeled
 * with its saved status and wired to OnClick, and places the phone below the screen for Update to
 * slide up. TaskIndex tracks the open page, home, list or student detail, and OnClickBack steps
 * back one page; the detail actions act on every tagged GirlAI whose index equals SelectNo.
 * Closing actions set MoveIndex to 1, which slides the phone down and then destroys Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ScrollButton : MonoBehaviour
{

    /// <summary>
    /// Prefab for one list entry; Start reads its LayoutElement preferred height, sets the text of
    /// a child Text and hooks its Button.
    /// </summary>
    [SerializeField]
    private GameObject btnPref;

    // 通話リストの数
    private const int BUTTON_COUNT = 101;

    // 通話リスト
    public RectTransform content;

    /// <summary>
    /// Student index of the last clicked entry, read by the call, warp and costume actions.
    /// </summary>
    private int SelectNo = 0;

    public RectTransform SmartPhoneTrans;
    public GameObject Canvas;

    public GameObject PhoneSchollView;
    public GameObject PhoneButton;
    public GameObject CameraButton;
    public GameObject BackButton;
    public GameObject CallButton;
    public GameObject StudentImg;
    public GameObject CostumeButton;
    public GameObject WarpButton;
    public GameObject PoliceButton;
    public GameObject SaveButton;

    public TextMeshProUGUI MoneyText;
    public Text StudentText;




    /// <summary>
    /// Page state: 0 home buttons, 1 student list, 2 student detail.
    /// </summary>
    private int TaskIndex = 0;
    /// <summary>
    /// Slide state: 0 moves the phone up to y -40, 1 moves it down to y -800 and then destroys
    /// Canvas.
    /// </summary>
    private int MoveIndex = 0;


    // Use this for initialization
    void Start ()
    {
        float spacing = content.GetComponent<VerticalLayoutGroup>().spacing;
        float height = btnPref.GetComponent<LayoutElement>().preferredHeight;

        // Content height fits every entry plus one spacing each; height 60 and spacing 10 give 70
        // * 101 = 7070.
        content.sizeDelta = new Vector2(0, (height + spacing) * BUTTON_COUNT);

        for (int i = 0; i < BUTTON_COUNT; ++i)
        {
            // Copied per iteration because the for loop's i is one variable shared by every
            // lambda; without the copy each button would report 101.
            int number = i;

            GameObject instance = Instantiate(btnPref);
            instance.transform.SetParent(content, false);


            // Status order: erasure wins over death, death over a student not created; the save
            // and student arrays need at least 101 entries.
            if (SaveManager.m_data.bErasure[number])
            {
                instance.transform.GetComponentInChildren<Text>().text = "  " + number.ToString() + ": " + VariableMgr.StudentDataList[number].Name + " (ERASURE)";
            }
            else if (SaveManager.m_data.bKill[number])
            {
                instance.transform.GetComponentInChildren<Text>().text = "  " + number.ToString() + ": " + VariableMgr.StudentDataList[number].Name + " (DEAD)";
            }
            else if (VariableMgr.StudentCreateFlag[number] == false)
            {
                instance.transform.GetComponentInChildren<Text>().text = "  " + number.ToString() + ": " + VariableMgr.StudentDataList[number].Name + " (NONE)";
            }
            else
            {
                instance.transform.GetComponentInChildren<Text>().text = "  " + number.ToString() + ": " + VariableMgr.StudentDataList[number].Name;
            }



            instance.transform.GetComponent<Button>().onClick.AddListener(() => { this.OnClick(number); });
        }

        // Starts off-screen at y -800 so the MoveIndex 0 branch of Update slides the phone up.
        SmartPhoneTrans.localPosition = new Vector3(440, -800, 0);


        // Flag 126 is the index OnPolice passes to the police manager; once set, the police button
        // stays hidden.
        if ( PoliceMgr.bFlag[ 126 ] == true )
        {
            PoliceButton.SetActive(false);
        }


        // Saving is offered only in game mode 1.
        if (SaveData.GameMode != 1)
        {
            SaveButton.SetActive(false);
        }

    }


    public void OnClick(int no)
    {
        Common.Global.PlaySe(0);

        SelectNo = no;

        Debug.Log(no);

        PhoneSchollView.SetActive(false);
        StudentImg.SetActive(true);
        // Set before the status checks, so Back returns to the list even for a student without
        // actions.
        TaskIndex = 2;


        if (SaveManager.m_data.bErasure[no])
        {
            StudentText.text = SelectNo.ToString() + ": " + VariableMgr.StudentDataList[SelectNo].Name + " (ERASURE)";
            return;
        }

        if (SaveManager.m_data.bKill[no])
        {
            StudentText.text = SelectNo.ToString() + ": " + VariableMgr.StudentDataList[SelectNo].Name + " (DEAD)";

            return;
        }

        if (VariableMgr.StudentCreateFlag[no] == false)
        {
            StudentText.text = SelectNo.ToString() + ": " + VariableMgr.StudentDataList[SelectNo].Name + " (NONE)";
            return;
        }


        // Only a created, living, not erased student gets the action buttons; OnClickBack hides
        // them again.
        CallButton.SetActive(true);
        CostumeButton.SetActive(true);
        WarpButton.SetActive(true);



        StudentText.text = SelectNo.ToString() + ": " + VariableMgr.StudentDataList[SelectNo].Name;
    }


    public int GetNo()
    {
        return SelectNo;
    }



    void Update()
    {
        if (MoneyText.enabled)
        {
            MoneyText.text = SaveManager.m_data.Money.ToString() + " YEN";
        }



        if (MoveIndex == 0)
        {
            // Moves up 2400 units per second; an overshoot past -40 is snapped back to exactly
            // -40, and the position is held there afterwards.
            if (SmartPhoneTrans.localPosition.y < -40)
            {
                SmartPhoneTrans.Translate(new Vector3(0, Time.deltaTime * 2400, 0));

                if (SmartPhoneTrans.localPosition.y > -40)
                {
                    SmartPhoneTrans.localPosition = new Vector3(440, -40, 0);
                }
            }
            else
            {
                SmartPhoneTrans.localPosition = new Vector3(440, -40, 0);
            }
        }


        else if (MoveIndex == 1)
        {
            // Moves down 3000 units per second and snaps to -800; once there, Canvas is destroyed,
            // and the null check stops further Destroy calls after it is gone.
            if (SmartPhoneTrans.localPosition.y > -800)
            {
                SmartPhoneTrans.Translate(new Vector3(0, Time.deltaTime * -3000, 0));

                if (SmartPhoneTrans.localPosition.y < -800)
                {
                    SmartPhoneTrans.localPosition = new Vector3(440, -800, 0);
                }
            }
            else
            {
                SmartPhoneTrans.localPosition = new Vector3(440, -800, 0);

                if ( Canvas != null )
                {
                	Destroy(Canvas);
				}

            }
        }
    }



    public void OnClickPhone()
    {

        // Opening the list works only from the home page.
        if (TaskIndex == 0)
        {
            Common.Global.PlaySe(0);


            PhoneSchollView.SetActive(true);

            PhoneButton.SetActive(false);

            PoliceButton.SetActive(false);

            CameraButton.SetActive(false);

            SaveButton.SetActive(false);

            MoneyText.enabled = false;


            TaskIndex = 1;

        }

    }





    public void OnClickCall()
    {


        // Every Enemy-tagged object whose GirlAI index matches SelectNo is told to follow; the
        // sound plays even when none matches.
        GameObject[] girl = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < girl.Length; ++i)
        {
            GirlAI     ai = girl[i].GetComponent<GirlAI>();

            if (ai)
            {

                if (ai.GetIndex() == SelectNo)
                {
                    ai.State_FollowMe();
                }
            }
        }



        Common.Global.PlaySe(0);
    }


    public void OnClickWarp()
    {
        GameObject[] girl = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < girl.Length; ++i)
        {
            GirlAI     ai = girl[ i ].GetComponent< GirlAI >();

            if ( ai )
            {

                if (ai.GetIndex() == SelectNo)
                {
                    ai.State_CameraPose();

                    // The player is placed 1.5 units in front of the girl along her facing
                    // direction; with several matches the last one processed decides.
                    Vector3 fwd = ai.transform.forward;
                    VariableMgr.PlayerScript.SetPosition(ai.transform.position + fwd * 1.5f);
                }
            }
        }

        Common.Global.PlaySe(0);
    }



    public void OnClickCostume()
    {
        GameObject[] girl = GameObject.FindGameObjectsWithTag("Enemy");
        int no = 0;
        for (int i = 0; i < girl.Length; ++i)
        {
            GirlAI     ai = girl[ i ].GetComponent< GirlAI >();


            if ( ai )
            {
                if (ai.GetIndex() == SelectNo)
                {
                    // Next costume wraps at the count for the student's gender, read from the save
                    // data: 18 female ones, so 17 becomes 0, and 12 male ones, so 11 becomes 0.
                    if (VariableMgr.StudentDataList[SelectNo].GenderNo == 0)
                    {
                        no = SaveManager.m_data.StudentCostumeFemale[SelectNo];
                        no++;
                        no %= 18;

                        ai.ChangeCostume(no);
                    }
                    else
                    {
                        no = SaveManager.m_data.StudentCostumeMale[SelectNo];
                        no++;
                        no %= 12;

                        ai.ChangeCostume(no);
                    }
                }
            }
        }
        Common.Global.PlaySe(0);
    }


    public void OnClickCamera()
    {

        // From the home page only: hides the phone buttons, switches the player to shooting mode
        // and slides the phone away, after which Update destroys Canvas.
        if (TaskIndex == 0)
        {
            Common.Global.PlaySe(0);


            PhoneButton.SetActive(false);

            CameraButton.SetActive(false);

            PoliceButton.SetActive(false);

            SaveButton.SetActive(false);

            MoneyText.enabled = false;

            VariableMgr.PlayerScript.OnShootingMode();

            MoveIndex = 1;
        }
    }
    


    /// <summary>
    /// Called by name through Invoke in OnClickPolice, 0.1 seconds after the press.
    /// </summary>
    private void OnPolice()
    {
        VariableMgr.policeMgr.OnPolice(VariableMgr.PlayerObj.transform.position, 126);

        Debug.Log("OnPolice");
    }
    


    public void OnClickBack()
    {
        Common.Global.PlaySe(1);


        // Home page: closes the phone; Canvas goes when the slide reaches the bottom or after 4
        // seconds, whichever comes first.
        if (TaskIndex == 0)
        {
            PhoneButton.SetActive(false);

            CameraButton.SetActive(false);

            PoliceButton.SetActive(false);

            SaveButton.SetActive(false);

            MoneyText.enabled = false;

            Destroy(Canvas, 4f);

            MoveIndex = 1;
        }
        else if (TaskIndex == 1)
        {
            // List page: back to home, showing the save and police buttons under the same
            // conditions as Start.
            PhoneSchollView.SetActive(false);
            PhoneButton.SetActive(true);
            CameraButton.SetActive(true);
            MoneyText.enabled = true;

            if (SaveData.GameMode == 1)
            {
                SaveButton.SetActive(true);
            }

            if ( PoliceMgr.bFlag[ 126 ] == false )
            {
                PoliceButton.SetActive(true);
            }

            TaskIndex = 0;
        }
        else if (TaskIndex == 2)
        {
            // Detail page: back to the list, hiding the action buttons.
            PhoneSchollView.SetActive(true);
            StudentImg.SetActive(false);
            CallButton.SetActive(false);
            CostumeButton.SetActive(false);
            WarpButton.SetActive(false);
            MoneyText.enabled = false;

            TaskIndex = 1;
        }
    }

    public void OnClickPolice()
    {
        // The phone sound plays on every press, but the call and closing happen only from the home
        // page.
        VariableMgr.soundMgr.Phone(VariableMgr.PlayerObj.transform.position);

        if (TaskIndex == 0)
        {
            Invoke("OnPolice", 0.1f);

            PhoneButton.SetActive(false);

            CameraButton.SetActive(false);

            PoliceButton.SetActive(false);

            SaveButton.SetActive(false);

            MoneyText.enabled = false;

            Destroy(Canvas, 4f);

            MoveIndex = 1;
        }
    }
    
    
    



    public void OnClickSave()
    {
        // Saves and shows notice 0 on any page, then closes the phone the way Back does on the
        // home page.
        Common.Global.PlaySe(2);



        VariableMgr.Save();
        VariableMgr.noticeUI.OnDispUI(0);


        PhoneButton.SetActive(false);

        CameraButton.SetActive(false);

        PoliceButton.SetActive(false);

        SaveButton.SetActive(false);

        MoneyText.enabled = false;

        Destroy(Canvas, 4f);

        MoveIndex = 1;
    }
}
