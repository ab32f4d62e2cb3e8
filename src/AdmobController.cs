/*
 * Drives ad display across three networks: banners and interstitials come from
 * AdmobManager.Instance, with Unity Ads and AppLovin as fallbacks. The On... callbacks keep the
 * bInterstitial and bLoadReward flags in step with each ad's load, open and close events, and the
 * show and load methods read those flags. Update preloads an AdMob interstitial every couple of
 * seconds outside the "world" scene, while the static ShowTimer spaces shown interstitials more
 * than 120 seconds apart. Completed rewards raise the static bRewardEnd flag for other code to
 * read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

using GoogleMobileAds.Api;
using Velnotia;

using UnityEngine.Advertisements;

public class AdmobController : MonoBehaviour {
	/// <summary>
	/// Static, so any class can read it and it outlives this component; code here only ever sets it
	/// to true.
	/// </summary>
	public static bool bRewardEnd;
	bool bInterstitial, bInterstitialLoading, bLoadReward;
	static int ShowCount;
	BannerView banner;
	/// <summary>
	/// Starts above the 2-second threshold in Update, so the first frame outside "world" already
	/// requests an interstitial.
	/// </summary>
	float InterstitialTimer = 4.0f;
	/// <summary>
	/// Starts at 121 so the very first OnInterstitial call passes the "&gt; 120" check; it is
	/// static, so all instances share one pacing clock.
	/// </summary>
	static float ShowTimer = 121f;
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	void Start ()
	{
		// AppLovin is set up here and its listener is named "AdMob"; onAppLovinEventReceived below
		// parses the event strings it reports.
		AppLovin.InitializeSdk();
		AppLovin.SetUnityAdListener("AdMob");
	}
	public void ShowTopBanner()
	{
		// Destroying the old view first means the controller holds at most one banner at a time.
		if (banner != null) {
			banner.Destroy ();
		}
		banner = AdmobManager.Instance.RequestBanner (AdPosition.Top);		
	}
	public void ShowBottomBanner()
	{
		if (banner != null) {
			banner.Destroy ();
		}
		banner = AdmobManager.Instance.RequestBanner (AdPosition.Bottom);
	}

	public void HideBanner()
	{
		if (banner != null) {
			banner.Hide ();
		}
	}
	/// <summary>
	/// A true flag adds 120 seconds, so a forced call usually shows: ShowTimer 5 becomes 125, which
	/// passes; at exactly 0 it becomes 120, which does not.
	/// </summary>
	public void OnInterstitial(bool flag){
		Debug.Log ("Interstitial");
		if (flag) {
			ShowTimer += 120;
		}
		if (ShowTimer > 120 ) {
			// Networks are tried in order and the chain stops at the first that shows; each
			// success resets ShowTimer to 0, and if all fail the timer keeps running so the next
			// call retries.
			if(AdMobShow() ){
			}
			else if(UnityAdsShow()){
			}
			else if( AppLovinShow() ){
			}
			else if( UnityAdsShow()){
			}
		} 
	}
	/// <summary>
	/// Queues an AppLovin rewarded load and raises bRewardEnd at once through OnYoutube; the result
	/// is false in every case.
	/// </summary>
	public bool OnRewarded(){
		AppLovin.LoadRewardedInterstitial();
		OnYoutube ();
		return false;
	}
	void OnYoutube(){
		bRewardEnd = true;
	}
	bool ShowRewardedAd_AdMob(){
		bool flag = false;
		
		flag = ShowReward ();
		return flag;
	}

	bool AdMobShow(){
		bool flag = false;
		GameObject obj =  GameObject.Find( "AdMob");
		AdmobController ad = obj.GetComponent<AdmobController>();
		if( ad!= null){
			if( ad.IsLoadInterstitial() ){
				flag = ad.ShowInterstitial ();
				if( flag ){
					// The pacing clock resets only when AdmobManager reports that the interstitial
					// really opened.
					ShowTimer = 0;
				}
			}
		}
		return flag;
	}
	bool AppLovinShow(){
		if( AppLovin.HasPreloadedInterstitial() ){
			AppLovin.ShowInterstitial();
			ShowTimer = 0;
			return true;
		}
		return false;
	}
	bool ShowRewardedAd_AppLovin(){
		if (AppLovin.IsIncentInterstitialReady()) {
			AppLovin.ShowRewardedInterstitial ();
			return true;
		}
		return false;
	}
	/// <summary>
	/// Events are matched by substring; both a loaded and a failed AppLovin reward trigger an AdMob
	/// reward load, and hiding the AppLovin reward queues the next AppLovin load.
	/// </summary>
	void onAppLovinEventReceived(string ev)
	{
		if ( ev.Contains("REWARDAPPROVEDINFO")) {
			bRewardEnd = true;
		} else if ( ev.Contains("LOADEDREWARDED")) {
			LoadReward ();
		} else if (ev.Contains("LOADREWARDEDFAILED")) {
			LoadReward ();
		} else if (ev.Contains("HIDDENREWARDED")) {
			AppLovin.LoadRewardedInterstitial();
		}
	}
	bool UnityAdsShow(){
		if ( Advertisement.IsReady() ) {
			Advertisement.Show();
			ShowTimer = 0;
			return true;
		}
		return false;
	}
	bool ShowRewardedAd_UnityAds(){
		// The "rewardedVideo" placement reports its outcome to HandleShowResult.
		if (Advertisement.IsReady ("rewardedVideo")) {			
			var options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show ("rewardedVideo", options);
			return true;
		}
		return false;
	}
	void HandleShowResult (ShowResult result)
	{
		// Finished and Skipped both grant the reward; every outcome, Failed included, requests the
		// next AdMob rewarded video.
		switch (result)
		{
		case ShowResult.Finished:
			bRewardEnd = true;
			LoadReward();
			break;
		case ShowResult.Skipped:
			bRewardEnd = true;
			LoadReward();
			break;
		case ShowResult.Failed:
			LoadReward();
			break;
		}
	}
 	public void LoadReward(){
		// The bLoadReward guard skips the request while a video is held as loaded.
		if(!IsLoadReward()){
			AdmobManager.Instance.RequestRewardBasedVideo ();
		}
	}
	public bool ShowReward(){
		bool bShow = false;
		if( IsLoadReward() ){
			bShow = AdmobManager.Instance.ShowRewardedVideo ();
		}
		return bShow;
	}
	public void LoadInterstitial(){
		// bInterstitialLoading blocks a second request while one is pending; the loaded and failed
		// callbacks clear it.
		if(!IsLoadInterstitial() && !bInterstitialLoading){
			bInterstitialLoading = true;
			AdmobManager.Instance.RequestInterstitial ();
		}
		// Reset on every call, sent or not, so Update calls this at most about once every 2
		// seconds.
		InterstitialTimer = 0;
	}
	public bool ShowInterstitial(){
		bool bShow = false;
		 bShow = AdmobManager.Instance.ShowInterstitial();
		return bShow;
	}
	public bool IsLoadInterstitial(){		
		return bInterstitial;
	}
	public void OnInterstitialLoaded()
	{
		bInterstitial = true;
		bInterstitialLoading = false;
	}
	public void OnInterstitialFailedToLoad()
	{
		bInterstitial = false;
		bInterstitialLoading = false;
	}
	public void OnInterstitialOpened()
	{
		// Opening, closing or leaving the app all clear the flag, so the next Update sends a fresh
		// request.
		bInterstitial = false;
	}
	public void OnInterstitialClosed()
	{
		bInterstitial = false;
	}
	public void OnInterstitialLeavingApp()
	{
		bInterstitial = false;
	}
	public bool IsLoadReward(){		
		return bLoadReward;
	}
	public void OnRewardedVideolLoaded()
	{
		bLoadReward = true;
	}
	public void OnRewardedVideoFailedToLoad()
	{
		bLoadReward = false;
	}
	public void OnRewardedVideoOpened()
	{
		bLoadReward = false;
	}
	public void OnRewardedVideoClosed()
	{
		bLoadReward = false;
	}
	public void OnRewardedVideoLeavingApp()
	{
		bLoadReward = false;
	}
	public void OnRewardedVideoStarted()
	{
		bLoadReward = false;
	}
	public void OnRewardedVideoEnded()
	{
		LoadReward ();
		bLoadReward = false;
		// Sets the flag other code reads as reward earned.
		bRewardEnd = true;
	}
	void Update () {
		// The show clock runs in every scene, but interstitial preloading pauses in the "world"
		// scene.
		ShowTimer += Time.deltaTime;
		if (SceneManager.GetActiveScene ().name != "world" ) {
			InterstitialTimer += Time.deltaTime;
			if (InterstitialTimer > 2.0f) {
				LoadInterstitial ();
			}
		}
	}
}
