/*
 * Shared static helpers for the rest of the game. They wrap angles and play sound effects through
 * the BgmManager object found by name. Two reset routines clear the VariableMgr managers and every
 * active "Enemy" object, and the plain reset also clears every "Sensei" object.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace Common
{
	/// <summary>
	/// 共用メソッド
	/// </summary>
	public static class Global 
	{
		//region ------------------------------数値計算
		/// <summary>
		/// 角度ラップ -180.0°~180.0°
		/// </summary>
		/// <param name="angle"></param>
		/// <returns></returns>
		public static float WrapAngle(float angle)
		{
			while (angle < -180.0f) angle += 360.0f;
			while (angle > 180.0f) angle -= 360.0f;
	
			// Each loop shifts by whole turns until the angle lies in -180 to 180, so 370 becomes
			// 10 and -190 becomes 170, while exactly 180 or -180 comes back unchanged.
			return angle;
		}

		/// <summary>
		/// SEの再生
		/// </summary>
		public static void PlaySe(int no)
		{
			GameObject obj = GameObject.Find("BgmManager");
			if(obj)
			{
				BgmManager bgm = obj.GetComponent<BgmManager>();
				if(bgm)
				{
					bgm.Se(no);
				}
			}
		}

		/// <summary>
		/// 部活セットアップ
		/// </summary>
		public static void SetClubTime()
		{
			// Tagged objects are collected first, and only active ones are returned, so inactive
			// characters are neither reset nor warped.
			GameObject[] enemy = GameObject.FindGameObjectsWithTag("Enemy");
			VariableMgr.uniStormScript.startTime = 0.624f;
			VariableMgr.studentMgr.InitFlag();
			VariableMgr.gameMgr.Fadein.enabled = true;
			VariableMgr.gameMgr.Fadein.ReStart();

			for(int i=0;i<enemy.Length;i++)
			{
				GirlAI gi = enemy[i].transform.GetComponent<GirlAI>();
				if(gi)
				{
					gi.InitFlag();
					gi.InitAnimation();
					gi.WarpClubPos();
				}
			}
		}

		/// <summary>
		/// Studentフラグの初期化
		/// </summary>
		public static void ResetStudentFlag()
		{
			GameObject[] enemy = GameObject.FindGameObjectsWithTag("Enemy");
			VariableMgr.studentMgr.InitFlag();
			for(int i=0;i<enemy.Length;i++)
			{
				GirlAI gi = enemy[i].transform.GetComponent<GirlAI>();
				if(gi)
				{
					gi.InitFlag();
					gi.InitAnimation();
				}
			}
			GameObject[] sensei = GameObject.FindGameObjectsWithTag("Sensei");
			for(int i=0;i<sensei.Length;i++)
			{
				SenseiAI sai = sensei[i].transform.GetComponent<SenseiAI>();
				if(sai)
				{
					sai.InitFlag();
					sai.InitAnimation();
				}
			}
		}
	}
}
