/*
 * Drives the school-day timeline of a play session. Each frame, Update runs the task chosen by the
 * static TaskIndex: task 0 polls the weather clock for chime times and watches for player death,
 * and task 4 runs the game-over sequence. SetChaimu moves the shared static state between periods.
 * SetTimeSpeed then sets the clock's day length, ambient sounds and background music for that
 * period. SetGameTask switches tasks and clears the per-task flag and timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMgr : MonoBehaviour {

	//==========================
	#region //定数.
	//タイムライン.
	public enum State {
		Morning		= 0,	//朝.
		Attendance	= 1,	//朝ＨＲ.  8:50-9:00
		Lesson1		= 2,	//一限.
		Break1		= 3,	//休み時間.
		Lesson2		= 4,	//二限.
		Break2		= 5,	//休み時間.
		Lesson3		= 6,	//三限.
		Lunch		= 7,	//昼休み.
		Lesson4		= 8,	//四限.
		Break4		= 9,	//休み時間.
		Lesson5		= 10,	//五限.
		HomeRoom	= 11,	//最後のホーム.
		Club		= 12,	//部活.
		ReturnHome	= 13,	//帰宅.
		Defalut		= 14	//デフォルト.
	}
	#endregion

	//==========================
	#region //ローカル変数.

	static int TaskIndex;					// ゲームのことは、これで管理する.
	/// <summary>
	/// Seconds accumulated by TaskDead since task 4 began; SetGameTask resets it to zero.
	/// </summary>
	static float TaskCount = 0;				// ゲームのことは、これで管理する.

	static int BgmNo;						//  BGMは、No管理.
	/// <summary>
	/// Set once TaskDead's one-time setup has run; SetGameTask clears it so the next game over
	/// repeats that setup.
	/// </summary>
	static bool TaskFlag = false;			// タスクのフラグ.

	#endregion

	#region //パブリック変数.
	/// <summary>
	/// Current timeline period, shared statically; read by SetTimeSpeed and GetTimeState.
	/// </summary>
	public static State state;		//時間帯.

	public GameObject iosObject;
	public GameObject iosUI;

	public EditCanvas			EditCanvasObj = null;
	public GameObject			GameOverCanvas = null;
	public Transform			ChaimuPos = null;
	public FadeinShader			Fadein = null;

	#endregion

	//==========================
	#region //プロパティ関連.
	#endregion
	//==========================

	#region //メソッド.
	// ゲームのタスクは、これで管理.
	public static void SetGameTask(int no) {	
		// Clearing the flag and timer here means entering task 4 always reruns TaskDead's setup
		// and starts its 16-second countdown from zero.
		TaskFlag = false;
		BgmNo = 0;
		TaskIndex = no;
		TaskCount = 0;
	}
	//==========================
	//==========================
	void Start () {
		// Sessions start in Morning on task 0. Half a second later, ChangeTime sets the period
		// from the clock hour without a chime.
		state = State.Morning;
		SetGameTask(0);
		HumanAI.ResetDeadCount ();
		//==========================
		Invoke("ChangeTime", 0.5f);
	}

	/// <summary>
	/// Adds m to the saved money and clamps the total to 0..999900. It returns false only when the
	/// total went negative: 100 + (-250) = -150 is set to 0 and returns false, while 999800 + 500
	/// is capped at 999900 and still returns true.
	/// </summary>
	public bool AddMoney(int m)
	{
		SaveManager.m_data.Money += m;
		if( SaveManager.m_data.Money < 0 )				// 負の値はありえない.
		{
			SaveManager.m_data.Money = 0;				// ここでガードしておく.
			return false;
		}
		if (SaveManager.m_data.Money > 999900)
		{
			SaveManager.m_data.Money = 999900;
		}
		return true;
	}
//
    public void ChangeTime()
    {
        //uniStormScript.hourCounter  //時間. 8:00＝８
        //uniStormScript.minuteCounter//分. 8:50=８，５０

        if (VariableMgr.uniStormScript.hourCounter == 8)//--------------------------------------8:00-9:00
        {   //８：００　朝
            // Each branch passes flag false, which bypasses SetChaimu's same-state check and plays
            // no chime. Only the hour is read, so 8:50 still gives Morning rather than Attendance,
            // and 12:59 gives Lunch.
            SetChaimu(State.Morning, false);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 9)// 9:00-10:00
        {   //９：００＝一限目
            SetChaimu(State.Lesson1, false);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 10) // 10:00-11:00
        {   //１０：００＝二限目
            SetChaimu(State.Lesson2, false);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 11)// 11:00-12:00
        {   //１１：００＝三限目
            SetChaimu(State.Lesson3, false);
        }
        else if(VariableMgr.uniStormScript.hourCounter == 12)// 12:00-13:00
		{	//１２：００＝昼休み
			SetChaimu( State.Lunch, false );
		}
		else if( VariableMgr.uniStormScript.hourCounter == 13 )// 13:00-14:00
		{   //１３：００＝四限目
			SetChaimu(State.Lesson4,false );
		}
		else if( VariableMgr.uniStormScript.hourCounter == 14 )// 14:00-15:00
		{   //１４：００＝五限目
			SetChaimu(State.Lesson5,false );
		}
		else if( VariableMgr.uniStormScript.hourCounter == 15 || //デフォルト１５：００＝ 部活
			 VariableMgr.uniStormScript.hourCounter == 16 )  //テストプレイ用１６：００＝ 部活
		{
			// Hours 15 and 16 both map to Club.
			SetChaimu( State.Club, false );
		}
		else if( VariableMgr.uniStormScript.hourCounter >= 17 ) //１７：００＝帰宅
		{
			SetChaimu( State.ReturnHome, false );
		}
		else
		{
			// Hours before 8 fall through to Defalut, which SetTimeSpeed handles in its final
			// branch.
			SetChaimu( State.Defalut, false );
		}

	}

	/// <summary>
	/// With flag true, this acts only when the period changes and plays the chime at ChaimuPos.
	/// PlayChaimu calls it every frame of a matching minute, so each chime plays once. With flag
	/// false it always reapplies the period and stays silent.
	/// </summary>
	public void SetChaimu(State no, bool flag = true)
	{
		if (state != no || flag == false)//違う時間か時を刻まなくてよい時
		{
			if (flag == true)
			{
				VariableMgr.soundMgr.chaimu(ChaimuPos.transform.position);//どうしても鳴ってほしい時
			}
			// Logs the period being left, since state is assigned on the next line.
			Debug.Log("SetTime=" + state.ToString() );
			state = no;
			SetTimeSpeed();
		}
	}
	public static State GetTimeState()
	{
		return state;
	}
//----------------
	public static void SetTimeSpeed()
	{
		// Baseline before the period branches: useDaySounds stays off unless a branch turns it on.
		// In fast mode each branch uses a tenth of its normal day length, e.g. 120 becomes 12 for
		// breaks.
		if( EditCanvas.bTimeFaster )
			VariableMgr.uniStormScript.dayLength = 0.1f;
		else
			VariableMgr.uniStormScript.nightLength = 0.5f;
		VariableMgr.uniStormScript.useDaySounds = false;
		// Attendance is grouped with the breaks, so it gets the longest day length and day sounds.
		if( state == GameMgr.State.Attendance || 
            state == GameMgr.State.Break1 ||
            state == GameMgr.State.Break2 || 
            state == GameMgr.State.Break4)		//休み時間.
		{
			if( EditCanvas.bTimeFaster )
				VariableMgr.uniStormScript.dayLength = 12f;
			else
				VariableMgr.uniStormScript.dayLength = 120f;
			VariableMgr.uniStormScript.useDaySounds = true;
			//==========================
			//休み時間は「CR_Afternoon-Tea-Short_Loop」を流す.
			if(VariableMgr.policeMgr.IsDiscovery() == false && VariableMgr.bgmMgr != null)
			{
				// Music changes only while policeMgr.IsDiscovery() is false and a BGM manager
				// exists; every branch repeats this guard.
				VariableMgr.bgmMgr.Play("CR_Afternoon-Tea-Short_Loop");
			}
		}
		else if (state == GameMgr.State.Lesson1 ||
            state == GameMgr.State.Lesson2 || 
            state == GameMgr.State.Lesson3 ||
            state == GameMgr.State.Lesson4 ||
            state == GameMgr.State.Lesson5)//授業中.
		{
			if( EditCanvas.bTimeFaster )
				VariableMgr.uniStormScript.dayLength = 3f;
			else
				VariableMgr.uniStormScript.dayLength = 30f;
			//==========================
			//授業中は「CR_Afternoon Tea - FULL_Loop」を流す.
			if(VariableMgr.policeMgr.IsDiscovery() == false && VariableMgr.bgmMgr != null)
			{
				VariableMgr.bgmMgr.Play("CR_Afternoon Tea - FULL_Loop");
			}
		}
		else if (state == GameMgr.State.Lunch)//昼休み.
		{
			if( EditCanvas.bTimeFaster )
				VariableMgr.uniStormScript.dayLength = 4f;
			else
				VariableMgr.uniStormScript.dayLength = 40f;
			//==========================
			//昼休みは「CR2_First_Date_FULL_Loop」を流す.
			if(VariableMgr.policeMgr.IsDiscovery() == false && VariableMgr.bgmMgr != null)
			{
				VariableMgr.bgmMgr.Play("CR2_First_Date_FULL_Loop");
			}
		}
		else if (state == GameMgr.State.ReturnHome)		//帰宅.
		{
			if( EditCanvas.bTimeFaster )
				VariableMgr.uniStormScript.dayLength = 3f;
			else
				VariableMgr.uniStormScript.dayLength = 30f;
			//==========================
			//CR2_Missing_You_FULL_Loop
			if(VariableMgr.policeMgr.IsDiscovery() == false && VariableMgr.bgmMgr != null)
			{
				VariableMgr.bgmMgr.Play("CR2_Missing_You_FULL_Loop");
			}
		}
		else if (state == GameMgr.State.Club)
		{
			if( EditCanvas.bTimeFaster )
				VariableMgr.uniStormScript.dayLength = 3f;
			else
				VariableMgr.uniStormScript.dayLength = 30f;
			VariableMgr.uniStormScript.useDaySounds = true;//部活は音がなる.
			//==========================
			//部活中は「CR2_Beautiful_Day_FULL_Loop」を流す.
			if(VariableMgr.policeMgr.IsDiscovery() == false && VariableMgr.bgmMgr != null)
			{
				VariableMgr.bgmMgr.Play("CR2_Beautiful_Day_FULL_Loop");
			}
		}
		else
		{
			// Morning, HomeRoom and Defalut all land here, and here the music stops.
			if( EditCanvas.bTimeFaster )
				VariableMgr.uniStormScript.dayLength = 4.5f;
			else
				VariableMgr.uniStormScript.dayLength = 45f;
			VariableMgr.uniStormScript.useDaySounds = true;
			//==========================
			//チャイム中（Morning）はBGMをストップ 
			if(VariableMgr.policeMgr.IsDiscovery() == false && VariableMgr.bgmMgr != null)
			{
				VariableMgr.bgmMgr.Stop ();
			}
		}
	}
//
	// 時間を進めたら、チャイムを再生する.
	void PlayChaimu()
	{
        // Polls for exact hour:minute marks. A mark lasts many frames, so SetChaimu's same-state
        // check keeps each chime to one play. There is no mark at 12:00 or 16:00, so Lunch runs
        // from 11:50 to 13:00 and Club from 15:00 to 17:00.
        if (VariableMgr.uniStormScript.hourCounter == 8 && VariableMgr.uniStormScript.minuteCounter == 0)
        {//８：００　朝
			SetChaimu(State.Morning,true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 8 && VariableMgr.uniStormScript.minuteCounter == 50)
        {  //８：５０　朝ＨＲ
            SetChaimu(State.Attendance,true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 9 && VariableMgr.uniStormScript.minuteCounter == 0)
        {   //９：００＝一限目
            SetChaimu(State.Lesson1, true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 9 && VariableMgr.uniStormScript.minuteCounter == 50)
        {  //９：５０　休み時間
            SetChaimu(State.Break1, true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 10 && VariableMgr.uniStormScript.minuteCounter == 0)
        {  //10：００　二限目
            SetChaimu(State.Lesson2, true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 10 && VariableMgr.uniStormScript.minuteCounter == 50)
        {  //10：５０　休み時間
            SetChaimu(State.Break2, true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 11 && VariableMgr.uniStormScript.minuteCounter == 0)
        {   //11：００＝三限目
            SetChaimu(State.Lesson3, true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 11 && VariableMgr.uniStormScript.minuteCounter == 50)
        {  //11：５０　昼休み
            SetChaimu(State.Lunch, true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 13 && VariableMgr.uniStormScript.minuteCounter == 0)
        {   //13：００＝四限目
            SetChaimu(State.Lesson4, true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 13 && VariableMgr.uniStormScript.minuteCounter == 50)
        {  //13：50
            SetChaimu(State.Break4, true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 14 && VariableMgr.uniStormScript.minuteCounter == 0)
        {//１４：００　五限目
            SetChaimu(State.Lesson5, true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 14 && VariableMgr.uniStormScript.minuteCounter == 50)
        {   //14：50
            SetChaimu(State.HomeRoom, true);
        }
        else if (VariableMgr.uniStormScript.hourCounter == 15 && VariableMgr.uniStormScript.minuteCounter == 0)//デフォルト１５：００＝ 部活
        {
            SetChaimu(State.Club, true);
        }
        else if ( VariableMgr.uniStormScript.hourCounter == 17 && 
			      VariableMgr.uniStormScript.minuteCounter == 0)   //１７：００＝帰宅
        {
            SetChaimu(State.ReturnHome, true);
        }

	}

//===============================
	void Task_Main()
	{
		// Runs every frame while TaskIndex is 0. A dead player switches to task 4, which Update
		// runs from the next frame.
		PlayChaimu();

		if( VariableMgr.PlayerScript.IsDead() )
		{	//こちらが、死亡.
			SetGameTask( 4 );
		}
	}	
//===============================
	void TaskDead()
	{
		// One-time setup on the first frame of task 4: preload ads, reset the weapon to 0, stop
		// the music immediately and show the game-over canvas.
		if( TaskFlag == false)
		{
			Common.Ad.OnInterstitialLoad();
			Common.Ad.LoadReward ();
			SaveData.WeponNo = 0;	// 武器ももとにもどすよ.
			if (VariableMgr.bgmMgr != null)
			{
				VariableMgr.bgmMgr.StopImmediately();
			}

			GameOverCanvas.SetActive(true);
			TaskFlag = true;
		}
		// After more than 16 seconds without ClickContinue, this shows an interstitial and loads
		// the title scene. It then sets task 100, which Update does not handle, so this branch
		// runs once.
		TaskCount += Time.deltaTime;
		if( TaskCount > 16.0f )
		{	//スコアボード
			Common.Ad.OnInterstitial(false);
			SceneManager.LoadScene("title");
			SetGameTask( 100 );
		}
	}
//-------------------------------
	public void ClickContinue()
	{
		// Revives the player and leaves task 4 through SetGameTask, which also clears TaskFlag and
		// TaskCount for any later death.
		GameOverCanvas.SetActive(false);
		VariableMgr.PlayerScript.OnRevive();
		Common.Ad.OnRewarded();
		GameMgr.SetGameTask( (int)ETaskResult.eRetry );
	}

	//ゲームループで回っている関数.
	void Update ()
	{
		// Only tasks 0 and 4 do anything; any other index leaves the frame idle.
		switch( TaskIndex )
		{
			case	0:
				Task_Main();
				break;
			case	4://倒れた.
				TaskDead();
				break;
		}
	}
	#endregion
	//==========================
}
