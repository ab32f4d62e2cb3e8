/*
 * Drives the in-game settings, edit and pause UI. Start copies the static option flags into their
 * Toggle widgets, and each toggle handler copies its widget's isOn back into the matching static
 * flag and applies it to the player, the weather script, audio, time scale or camera culling. The
 * flags are static, so they survive the scene reloads done by OnClockRestart and OnClockTitle, and
 * other classes read them directly: EffectMgr reads Blood and FaceTextureChange reads bOutline.
 * The appearance buttons step per-gender indices kept in SaveData, the time buttons change the
 * weather script's startTime and apply it through ChangeTime, and Update handles gamepad buttons
 * and switching the touch UI on or off.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Common;


public class EditCanvas : MonoBehaviour
{
    /// <summary>
    /// Holds the one phone canvas that CreatePhone makes; while it is non-null, further calls do
    /// not create another.
    /// </summary>
    private GameObject PhoneCanvasObj;
    public NoticeUI Noticeui;

    public CameraMode m_CameraMode;
    public Camera CameraScript;
    public UniStorm_Clock_Disp ClockDispScript;
    public GameObject SaveButton;
    public GameObject PauseCanvas;
    public GameObject EditCanvasObj;
    public GameObject UICanvasObj;
    public GameObject GameOverCanvasObj;
    /// <summary>
    /// Each Toggle* object must carry a UI Toggle component, because Start writes its isOn and the
    /// handlers read it back.
    /// </summary>
    public GameObject ToggleFast;
    public GameObject ToggleBlood;
    public GameObject ToggleMute;
    public GameObject ToggleOutline;
    public GameObject ToggleShadow;
    public GameObject ToggleDistansView;

    public GameObject ToggleHair;
    public GameObject ToggleVR;
    public GameObject ToggleInfiniteJump;
    public GameObject ToggleSuperJump;
    public GameObject ToggleTimeFaster;

    /// <summary>
    /// These settings are static, so a scene reload keeps them. Start then uses them to restore the
    /// toggles.
    /// </summary>
    public static bool Blood = true;
    public static bool Mute = false;

    public static bool bOutline = true;
    public static bool bShadow = false;
    public static bool bDistantView = false;
    public static bool bHairPhysics = false;
    /// <summary>
    /// Update checks the connected joysticks only after this exceeds 3, then resets it to 0; any
    /// screen touch also resets it.
    /// </summary>
    public static int GamePadInputCount = 0;

    public static bool bGyro = false;
    public static bool bSuperJump = false;
    public static bool bInifiniteJump = false;
    public static bool bTimeFaster = false;
    /// <summary>
    /// Index of the last object spawned by OnButtonAddObject. Because it starts at 0, the first
    /// press spawns index 1, or index 0 when the manager holds only one object.
    /// </summary>
    private int ObjectNo = 0;
    /// <summary>
    /// Static, so the weather cycle position (0..4) is kept across scene reloads.
    /// </summary>
    private static int weatherNo = 0;
    private string[] mPadName = null;
    [SerializeField] GameObject PhoneCanvasPrefub;

    /// <summary>
    /// Resets the time speed, gyro and timeScale, then sets isOn on the toggle of each flag that is
    /// true. Flags that are false are not written, so those toggles keep the state they start with.
    /// </summary>
    void Start()
    {
        bTimeFaster = false;
        Input.gyro.enabled = false;
        Time.timeScale = 1.0f;

        if (Blood)
        {
            Toggle taggleobj = ToggleBlood.GetComponent<Toggle>();
            taggleobj.isOn = true;
        }
        if (Mute)
        {
            Toggle taggleobj = ToggleMute.GetComponent<Toggle>();
            taggleobj.isOn = true;
            // The volume has to be applied here as well, because AudioListener.volume is global
            // and is not restored by the toggle alone.
            AudioListener.volume = 0;
        }
        if (EditCanvas.bOutline)
        {
            Toggle taggleobj = ToggleOutline.GetComponent<Toggle>();
            taggleobj.isOn = true;
        }
        if (bShadow)
        {
            Toggle taggleobj = ToggleShadow.GetComponent<Toggle>();
            taggleobj.isOn = true;
        }
        if (bDistantView)
        {
            Toggle taggleobj = ToggleDistansView.GetComponent<Toggle>();
            taggleobj.isOn = true;
        }
        if (bHairPhysics)
        {
            Toggle taggleobj = ToggleHair.GetComponent<Toggle>();
            taggleobj.isOn = true;
        }

        if (Input.gyro.enabled)
        {
            Toggle taggleobj = ToggleVR.GetComponent<Toggle>();
            taggleobj.isOn = true;
        }
        if (bTimeFaster)
        {
            Toggle taggleobj = ToggleHair.GetComponent<Toggle>();
            taggleobj.isOn = true;
        }

        // Applies the culling distances that match the restored distant-view choice.
        SetCullDistance(bDistantView);

        // The save button is shown only in game mode 1.
        if (SaveData.GameMode != 1)
        {
            SaveButton.SetActive(false);
        }
    }

    public void OnToggleTimeFaster()
    {
        Toggle taggleobj = ToggleTimeFaster.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            bTimeFaster = true;
        }
        else
        {
            bTimeFaster = false;
        }
        // GameMgr.SetTimeSpeed applies the new flag, so the flag must be stored before this call.
        GameMgr.SetTimeSpeed();
    }

    public void OnClickSaveButton()
    {
        Global.PlaySe(2);
        Noticeui.OnDispUI(0);
        VariableMgr.Save();
    }

    public void OnWarp(int no)
    {
        VariableMgr.PlayerScript.Warp(no);
    }

    public void OnToggleVR()
    {
        Toggle taggleobj = ToggleVR.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            // bGyro mirrors the gyro state, so other scripts can read it without querying Input.
            Input.gyro.enabled = true;
            bGyro = true;
        }
        else
        {
            Input.gyro.enabled = false;
            bGyro = false;
        }
    }

    public void OnToggleInifinityJump()
    {
        Toggle taggleobj = ToggleInfiniteJump.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            bInifiniteJump = true;
        }
        else
        {
            bInifiniteJump = false;
        }
        // The flag is also passed to the player, so the change takes effect at once and not only
        // at the next scene load.
        VariableMgr.PlayerScript.SetInfiniteJump(bInifiniteJump);
    }

    public void OnToggleSuperJump()
    {
        Toggle taggleobj = ToggleSuperJump.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            bSuperJump = true;
        }
        else
        {
            bSuperJump = false;
        }
        VariableMgr.PlayerScript.SetSuperJump(bSuperJump);
    }

    /// <summary>
    /// Leaves shooting mode if it is active, then creates the phone canvas only when none exists.
    /// The early return also skips the sound.
    /// </summary>
    public void CreatePhone()
    {
        if (VariableMgr.PlayerScript.bCameraFlag)
        {
            VariableMgr.PlayerScript.OffShootingMode();
        }
        if (PhoneCanvasObj != null)
        {
            return;
        }
        PhoneCanvasObj = Instantiate(PhoneCanvasPrefub);
        Global.PlaySe(1);
    }

    /// <summary>
    /// While shooting mode is active, the button only leaves it. Otherwise it advances the camera
    /// mode.
    /// </summary>
    public void ChangeCameraMode()
    {
        if (VariableMgr.PlayerScript.bCameraFlag)
        {
            VariableMgr.PlayerScript.OffShootingMode();
        }
        else
        {
            m_CameraMode.Add();
        }
        Global.PlaySe(0);
    }

    /// <summary>
    /// GenderNo 0 uses the female fields and any other value uses the male ones. The index wraps by
    /// modulo: female hair runs 0..37 (37 + 1 = 38 becomes 0) and male hair runs 0..7. The colour
    /// is set again after the hair changes.
    /// </summary>
    public void ChangeHair()
    {
        PlayerModel pm = VariableMgr.PlayerScript.GetPlayerModel();
        if (SaveData.GenderNo == 0)
        {
            //女性
            SaveData.HairNo_Female += 1;
            SaveData.HairNo_Female %= 38;
            pm.SetHair(SaveData.HairNo_Female);
            pm.SetHairColor(SaveData.HairColorNo_Female);
        }
        else
        {
            //男性
            SaveData.HairNo_Male += 1;
            SaveData.HairNo_Male %= 8;
            pm.SetHair(SaveData.HairNo_Male);
            pm.SetHairColor(SaveData.HairColorNo_Male);
        }
        Global.PlaySe(0);
    }

    public void ChangeHairColor()
    {
        VariableMgr.PlayerScript.ChangeHairColor();
    }

    /// <summary>
    /// The Megane index runs 0..7 for both genders: 7 + 1 = 8 is above 7, so it resets to 0.
    /// </summary>
    public void ChangeAccessory()
    {
        PlayerModel pm = VariableMgr.PlayerScript.GetPlayerModel();
        if (SaveData.GenderNo == 0)
        {
            //女性
            SaveData.MeganeNo_Female += 1;
            if (SaveData.MeganeNo_Female > 7)
            {
                SaveData.MeganeNo_Female = 0;
            }
            pm.SetMegane(SaveData.MeganeNo_Female);
        }
        else
        {
            //男性
            SaveData.MeganeNo_Male += 1;
            if (SaveData.MeganeNo_Male > 7)
            {
                SaveData.MeganeNo_Male = 0;
            }
            pm.SetMegane(SaveData.MeganeNo_Male);
        }

        Global.PlaySe(0);
    }

    /// <summary>
    /// The hat index wraps from 20 back to 8, not to 0, so after the first wrap it cycles 8..20. A
    /// saved value below 8 only counts upward until it reaches that range.
    /// </summary>
    public void ChangeHeadAccessory()
    {
        PlayerModel pm = VariableMgr.PlayerScript.GetPlayerModel();
        if (SaveData.GenderNo == 0)
        {
            //女性
            SaveData.HatNo_Female += 1;
            if (SaveData.HatNo_Female > 20)
            {
                SaveData.HatNo_Female = 8;
            }
            pm.SetHat(SaveData.HatNo_Female);
        }
        else
        {
            //男性
            SaveData.HatNo_Male += 1;
            if (SaveData.HatNo_Male > 20)
            {
                SaveData.HatNo_Male = 8;
            }
            pm.SetHat(SaveData.HatNo_Male);
        }

        Global.PlaySe(0);
    }
    /// <summary>
    /// The body index cycles 21..27: 27 + 1 = 28 resets to 21.
    /// </summary>
    public void ChangeBodyAccessory()
    {
        PlayerModel pm = VariableMgr.PlayerScript.GetPlayerModel();
        if (SaveData.GenderNo == 0)
        {
            //女性
            SaveData.BodyNo_Female += 1;
            if (SaveData.BodyNo_Female > 27)
            {
                SaveData.BodyNo_Female = 21;
            }
            pm.SetBody(SaveData.BodyNo_Female);
        }
        else
        {
            //男性
            SaveData.BodyNo_Male += 1;
            if (SaveData.BodyNo_Male > 27)
            {
                SaveData.BodyNo_Male = 21;
            }
            pm.SetBody(SaveData.BodyNo_Male);
        }

        Global.PlaySe(0);
    }

    public void ChangeFace()
    {
        VariableMgr.PlayerScript.ChangeFace();
    }

    public void ChangeCostume()
    {
        VariableMgr.PlayerScript.ChangeDress();
    }

    /// <summary>
    /// Steps ObjectNo through the object manager's count (with 5 objects: 1, 2, 3, 4, 0, ...).
    /// GetNum must return more than zero, because int modulo by zero throws. The object spawns at
    /// the main camera and must have a Rigidbody.
    /// </summary>
    public void OnButtonAddObject()
    {
        ObjectNo += 1;
        ObjectNo %= VariableMgr.objectMgr.GetNum();
        GameObject obj = VariableMgr.objectMgr.Add(ObjectNo, Camera.main.transform.position, Quaternion.identity);
        //スクリーン座標をワールド座標に変換
        Vector3 screen = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
        // The ray through the centre of the screen gives the direction the camera looks, so the
        // object is launched forward at 10 units per second.
        Ray ray = Camera.main.ScreenPointToRay(screen);
        Vector3 target = ray.direction.normalized;
        obj.GetComponent<Rigidbody>().velocity = target * 10f;
        Global.PlaySe(0);
    }

    /// <summary>
    /// Cycles weatherNo through 0..4 (4 + 1 = 5 becomes 0) and applies it.
    /// </summary>
    public void OnWeather()
    {
        weatherNo += 1;
        weatherNo %= 5;
        SetWeather(weatherNo);
        Global.PlaySe(0);
    }
    /// <summary>
    /// Maps the five weather slots to weatherForecaster values on the weather script, then
    /// refreshes the clock icon. A wNo outside 0..4 leaves forecast at 0.
    /// </summary>
    private void SetWeather(int wNo)
    {
        int forecast = 0;
        switch (wNo)
        {
            case 0:
                forecast = 3;
                break;
            case 1:
                forecast = 8;
                break;
            case 2:
                forecast = 11;
                break;
            case 3:
                forecast = 12;
                break;
            case 4:
                forecast = 1;
                break;
        }
        VariableMgr.uniStormScript.weatherForecaster = forecast;
        ClockDispScript.OnUpdateICon();
    }

    public void OnToggleDistanceView()
    {
        Toggle taggleobj = ToggleDistansView.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            bDistantView = true;
        }
        else
        {
            bDistantView = false;
        }
        SetCullDistance(bDistantView);
    }

    /// <summary>
    /// Builds culling distances for all 32 layers and gives them to the camera. Distant view keeps
    /// 240 on most layers, shortens a few, and uses a higher lodBias. The normal view gives each
    /// layer a shorter distance, then graphics setting 2 doubles them all and setting 0 scales them
    /// by 0.8. Each of those two settings then fixes layer 29 to its own value.
    /// </summary>
    private void SetCullDistance(bool flag)
    {
        float[] dist = new float[32];
        for (int i = 0; i < 32; i++)
        {
            dist[i] = 240;
        }
        // In distant view, every layer not named below stays at 240.
        if (flag)
        {
            //ロッドを遠くする
            dist[25] = 12;

            //water l
            dist[22] = 64;
            //female l
            dist[29] = 48;
            //male l
            dist[30] = 48;
            QualitySettings.lodBias = 2;
        }
        else
        {
            // These are the base quality settings; any GraphicsNo other than 0 or 2 (for example
            // 1) keeps them and the unscaled distances.
            QualitySettings.lodBias = 0.7f;
            QualitySettings.shadowResolution = ShadowResolution.Medium;
            QualitySettings.blendWeights = BlendWeights.TwoBones;

            dist[30] = 16;//male l
            dist[29] = 16;//female l

            dist[28] = 18;//studentfemale
            dist[27] = 24;//studentMale
            dist[26] = 24;//npc

            dist[25] = 12;//rodfar
            dist[24] = 48;//Far
            dist[23] = 64;//linecarrier
            dist[22] = 24;//water
            dist[21] = 32;//ga

            dist[20] = 18;//tabular
            dist[19] = 48;//hit effec
            dist[18] = 32;//enemy
            dist[17] = 240;//dust

            dist[16] = 32;//coin
            dist[15] = 64;//weapon
            dist[13] = 80;//rod
            dist[12] = 80;//tube
            dist[11] = 48;//useObject
            dist[10] = 48;//instance

            dist[9] = 96;//road
            dist[8] = 96;//nocast
            dist[7] = 48;//dscope
            dist[6] = 48;//ground

            // Layers 0..7 all become 48. Layer 14 is never set in this branch, so it keeps 240.
            for (int i = 0; i < 8; i++)
            {
                dist[i] = 48;
            }
            // Example for setting 2: layer 9 goes from 96 to 192 and layer 14 from 240 to 480.
            // Layer 29 is set to 24 after the doubling, so it is not doubled.
            if (SaveData.GraphicsNo == 2)
            {
                QualitySettings.shadowResolution = ShadowResolution.High;
                QualitySettings.blendWeights = BlendWeights.FourBones;
                QualitySettings.lodBias = 1;
                for (int i = 0; i < 32; i++)
                {
                    dist[i] *= 2f;
                }
                dist[29] = 24;//female l
            }
            else if (SaveData.GraphicsNo == 0)
            {
                QualitySettings.shadowResolution = ShadowResolution.Low;
                QualitySettings.lodBias = 0.4f;
                QualitySettings.blendWeights = BlendWeights.TwoBones;

                // Example for setting 0: layer 9 goes from 96 to 76.8. Layer 29 is then set to 8.
                for (int i = 0; i < 32; i++)
                {
                    dist[i] *= 0.8f;
                }
                dist[29] = 8;//female l
            }
        }

        CameraScript.layerCullDistances = dist;
    }

    /// <summary>
    /// Time.timeScale has no static flag behind it, so Start and OnClockPlay set it back to 1
    /// whatever this toggle shows.
    /// </summary>
    public void OnToggleFast()
    {
        Toggle taggleobj = ToggleFast.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            Time.timeScale = 2.0f;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }
    /// <summary>
    /// Applies the outline state to the player and to the NpcFaceTexChange found under every object
    /// tagged Enemy at this moment. bOutline is stored for code that sets outlines later, such as
    /// FaceTextureChange.SetFace.
    /// </summary>
    public void OnToggleOutline()
    {
        GameObject[] EnemyList = GameObject.FindGameObjectsWithTag("Enemy");

        Toggle taggleobj = ToggleOutline.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            VariableMgr.PlayerScript.SetOutLine(true);
            for (int i = 0; i < EnemyList.Length; i++)
            {
                NpcFaceTexChange ft = EnemyList[i].transform.GetComponentInChildren<NpcFaceTexChange>();
                if (ft)
                {
                    ft.SetOutLine(true);
                }
            }

            bOutline = true;
        }
        else
        {
            VariableMgr.PlayerScript.SetOutLine(false);
            for (int i = 0; i < EnemyList.Length; i++)
            {
                NpcFaceTexChange ft = EnemyList[i].transform.GetComponentInChildren<NpcFaceTexChange>();
                if (ft)
                {
                    ft.SetOutLine(false);
                }
            }

            bOutline = false;
        }
    }

    public void OnToggleShadow()
    {
        Toggle taggleobj = ToggleShadow.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            // Only the weather script's daytime shadow setting is changed.
            VariableMgr.uniStormScript.shadowsDuringDay = true;
            bShadow = true;
        }
        else
        {
            VariableMgr.uniStormScript.shadowsDuringDay = false;
            bShadow = false;
        }
    }

    public void OnToggleMute()
    {
        Toggle taggleobj = ToggleMute.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            AudioListener.volume = 0;
            Mute = true;
        }
        else
        {
            AudioListener.volume = 1;
            Mute = false;
        }
    }

    /// <summary>
    /// Only stores the flag. EffectMgr checks it each time it spawns blood, so effects already
    /// spawned stay.
    /// </summary>
    public void OnToggleBlood()
    {
        Toggle taggleobj = ToggleBlood.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            Blood = true;
        }
        else
        {
            Blood = false;
        }
    }

    /// <summary>
    /// Sets the current hair and colour again after the flag changes, so the player model is
    /// refreshed under the new setting.
    /// </summary>
    public void OnToggleHair()
    {
        Toggle taggleobj = ToggleHair.GetComponent<Toggle>();
        if (taggleobj.isOn)
        {
            bHairPhysics = true;
        }
        else
        {
            bHairPhysics = false;
        }

        PlayerModel pm = VariableMgr.PlayerScript.GetPlayerModel();
        if (SaveData.GenderNo == 0)
        {
            pm.SetHair(SaveData.HairNo_Female);
            pm.SetHairColor(SaveData.HairColorNo_Female);
        }
        else
        {
            pm.SetHair(SaveData.HairNo_Male);
            pm.SetHairColor(SaveData.HairColorNo_Male);
        }
    }

    /// <summary>
    /// Each time button sets startTime to a fixed fraction and calls ChangeTime half a second
    /// later. Invoke looks the method up by its name string, so ChangeTime must keep that name.
    /// </summary>
    public void OnButtonTime8()
    {
        VariableMgr.uniStormScript.startTime = 0.326f;
        Global.PlaySe(0);
        Invoke("ChangeTime", 0.5f);
    }
    public void OnButtonTime12()
    {
        VariableMgr.uniStormScript.startTime = 0.492f;
        Global.PlaySe(0);
        Invoke("ChangeTime", 0.5f);
    }
    public void OnButtonTime15()
    {
        VariableMgr.uniStormScript.startTime = 0.621f;
        Global.PlaySe(0);
        Invoke("ChangeTime", 0.5f);
    }
    public void OnButtonTime17()
    {
        VariableMgr.uniStormScript.startTime = 0.7076f;
        Global.PlaySe(0);
        Invoke("ChangeTime", 0.5f);
    }
    public void OnButtonTimeAdd()
    {
        float st = VariableMgr.uniStormScript.startTime;
        // Steps forward by 0.041 and clamps at 1.0; for example 0.98 becomes 1.0.
        st += 0.041f;
        if (st > 1.0f)
        {
            st = 1.0f;
        }

        VariableMgr.uniStormScript.startTime = st;
        Global.PlaySe(0);
        Invoke("ChangeTime", 0.5f);
    }
    public void OnButtonTimeSub()
    {
        float st = VariableMgr.uniStormScript.startTime;
        // Steps back by 0.042 and clamps at 0.0; for example 0.03 becomes 0.
        st -= 0.042f;
        if (st < 0.0f)
        {
            st = 0.0f;
        }

        VariableMgr.uniStormScript.startTime = st;
        Global.PlaySe(0);
        Invoke("ChangeTime", 0.5f);

    }
    /// <summary>
    /// Sets the game task to 0, lets the game manager apply the new startTime, then resets the
    /// student flags.
    /// </summary>
    public void ChangeTime()
    {
        GameMgr.SetGameTask(0);
        VariableMgr.gameMgr.ChangeTime();
        Global.ResetStudentFlag();
    }

    /// <summary>
    /// Stops the music if a manager exists, calls the interstitial and plays a sound. In game mode
    /// 1 it reloads saved data before reloading the active scene; the static settings of this class
    /// outlive the reload.
    /// </summary>
    public void OnClockRestart()
    {
        if (VariableMgr.bgmMgr)
        {
            VariableMgr.bgmMgr.StopImmediately();
        }
        Ad.OnInterstitial(false);
        Global.PlaySe(1);
        if (SaveData.GameMode == 1)
        {
            SaveDisplay.ReLoad();
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnClockTitle()
    {
        if (VariableMgr.bgmMgr)
        {
            VariableMgr.bgmMgr.StopImmediately();
        }
        Ad.OnInterstitial(false);
        Global.PlaySe(1);
        SceneManager.LoadScene("title");
    }

    public void OnClickEditOpen()
    {
        Global.PlaySe(1);
        EditCanvasObj.SetActive(true);
    }


    public void OnEditClose()
    {
        Global.PlaySe(0);
        EditCanvasObj.SetActive(false);
    }

    /// <summary>
    /// Acts only while the pause canvas is hidden. Update calls this every frame while Escape is
    /// held, and only the first call pauses.
    /// </summary>
    public void OnClockStop()
    {
        if (PauseCanvas.activeSelf == false)
        {
            Global.PlaySe(1);
            Ad.OnInterstitialLoad();
            Time.timeScale = 0.0f;
            PauseCanvas.SetActive(true);
        }
    }

    /// <summary>
    /// Sets timeScale back to 1 even if the fast toggle was on.
    /// </summary>
    public void OnClockPlay()
    {
        Global.PlaySe(1);
        Time.timeScale = 1.0f;
        PauseCanvas.SetActive(false);
    }

    public void OnClickExit()
    {
        VariableMgr.bgmMgr.Stop();
        Application.Quit();
    }

    /// <summary>
    /// Polls gamepad buttons while the pause or game-over canvas is active. The button names are
    /// built from a platform prefix ("win_", "android_" or "ios_"), and each must exist in the
    /// Input Manager. Update also hides the touch UI when joysticks are present, shows it again on
    /// a touch, and pauses on the Android back key.
    /// </summary>
    void Update()
    {
        if (PauseCanvas.activeInHierarchy)
        {
            string pad = "win_";
            if (Application.platform == RuntimePlatform.Android)
            {
                pad = "android_";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                pad = "ios_";
            }

            //復帰
            if (Input.GetButtonDown(pad + "A"))
            {
                OnClockPlay();
            }
            if (Input.GetButtonDown(pad + "X"))
            {
                OnClockRestart();
            }
            if (Input.GetButtonDown(pad + "B"))
            {
                OnClockTitle();
            }
        }

        if (GameOverCanvasObj.activeInHierarchy)
        {
            string pad = "win_";
            if (Application.platform == RuntimePlatform.Android)
            {
                pad = "android_";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                pad = "ios_";
            }

            //復帰
            if (Input.GetButtonDown(pad + "Y"))
            {
                VariableMgr.gameMgr.ClickContinue();
            }
        }

        // The joystick names are checked only after the counter passes 3. The counter is then
        // reset, so the next check waits until it rises again.
        if (GamePadInputCount > 3)
        {
            //ゲームパッドが繋がっている場合
            mPadName = Input.GetJoystickNames();
            int maxCount = mPadName.Length;
            // The touch UI is hidden only while the edit canvas is closed, so editing stays usable
            // with a pad connected.
            if (maxCount > 0 && !EditCanvasObj.activeInHierarchy)
            {
                //ゲームパッドが繋がっている場にUIカンバスを非表示
                if (UICanvasObj.activeInHierarchy)
                {
                    UICanvasObj.SetActive(false);
                }
            }
            GamePadInputCount = 0;
        }

        // Any touch brings the touch UI back and restarts the gamepad counter.
        if (Input.touchCount > 0)
        {
            //画面が触られた場合
            if (!UICanvasObj.activeInHierarchy)
            {
                UICanvasObj.SetActive(true);
            }
            GamePadInputCount = 0;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the Escape key is the system back key.
            if (Input.GetKey(KeyCode.Escape))
            {
                OnClockStop();
            }
        }
    }


    /// <summary>
    /// Needs a CaptureAndShareImage component on the same GameObject.
    /// </summary>
    public void OnPushShare()
    {
        Global.PlaySe(1);
        gameObject.GetComponent<CaptureAndShareImage>().Shoot();
    }
}
