/*
 * Static forwarding layer from game code to the AdmobController on the scene object named "AdMob".
 * Each call looks that object up by name, and when it is not found the call does nothing, so a
 * scene without ads still works.
 */
using UnityEngine;

namespace Common
{
	/// <summary>
	/// 広告
	/// </summary>
	public static class Ad
	{
		/// <summary>
		/// Unity再生時のみ、閉じた後にスキップする
		/// </summary>
		public static void OnInterstitial(bool flag)
		{
			// The lookup runs on every call rather than being cached, so whichever active object
			// named AdMob is loaded at that moment is used.
			GameObject go = GameObject.Find("AdMob");
			if(go)
			{
				AdmobController ad = go.GetComponent<AdmobController>();
				ad.OnInterstitial(flag);
			}
		}

		public static void OnInterstitialLoad()
		{
			GameObject go = GameObject.Find("AdMob");
			if(go)
			{
				AdmobController ad = go.GetComponent<AdmobController>();
				ad.LoadInterstitial();
			}
		}

		public static void LoadReward()
		{
			GameObject go = GameObject.Find("AdMob");
			if(go)
			{
				AdmobController ad = go.GetComponent<AdmobController>();
				ad.LoadReward();
			}
		}

		public static void OnRewarded()
		{
			GameObject go = GameObject.Find("AdMob");
			if(go)
			{
				AdmobController ad = go.GetComponent<AdmobController>();
				ad.OnRewarded();
			}
		}

		/// <summary>
		/// バナーの表示 画面の上の位置
		/// </summary>
		public static void ShowBanner()
		{
			GameObject go = GameObject.Find("AdMob");
			if(go)
			{
				AdmobController ad = go.GetComponent<AdmobController>();
				ad.ShowTopBanner();
			}
		}

		/// <summary>
		/// バナーの非表示
		/// </summary>
		public static void HideBanner()
		{
			GameObject go = GameObject.Find("AdMob");
			if(go)
			{
				AdmobController ad = go.GetComponent<AdmobController>();
				ad.HideBanner();
			}
		}
	}
}
