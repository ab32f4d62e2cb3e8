/*
 * Singleton wrapper around the Google Mobile Ads API that creates banner views, keeps one
 * interstitial at a time and loads the shared RewardBasedVideoAd. Each SDK callback is forwarded
 * to a matching public UnityEvent, so listener scripts react without touching the SDK. Every
 * request reads the Android ad unit id fields. The first instance survives scene loads and later
 * copies destroy themselves.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Events;

public class AdmobManager : MonoBehaviour
{
	/// <summary>
	/// Each event is invoked only when non-null, from the matching SDK handler below.
	/// </summary>
	public UnityEvent OnInterstitialLoaded;
	public UnityEvent OnInterstitialFailedToLoad;
	public UnityEvent OnInterstitialOpened;
	public UnityEvent OnInterstitialClosed;
	public UnityEvent OnInterstitialLeavingApp;

	public UnityEvent OnRewardedVideoLoaded;
	public UnityEvent OnRewardedVideoFailedToLoad;
	public UnityEvent OnRewardedVideoOpened;
	public UnityEvent OnRewardedVideoClosed;
	public UnityEvent OnRewardedVideoLeavingApp;
	public UnityEvent OnRewardedVideoStarted;
	public UnityEvent OnRewardedVideoEnded;

	[Header("Interstitial")]
	[Space(5)]
	private string iOSInterstitialId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
	private string AndroidInterstitialId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";

	[Header("Banners")]
	[Space(5)]
	[Space(5)]
	private string iOSBannerId = "YOUR_IOS_BANNER_AD_UNIT_ID";
	private string AndroidBannerId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";

	[Header("Rewarded")]
	[Space(5)]
	[Space(5)]
	private string iOSRewardedVideoId = "YOUR_IOS_REWARDED_AD_UNIT_ID";
	private string AndroidRewardedVideoId = "YOUR_ANDROID_REWARDED_AD_UNIT_ID";

	/// <summary>
	/// Assigned in the first Awake; Instance is null before that, so calls made earlier fail.
	/// </summary>
	private static AdmobManager _instance;
	public static AdmobManager Instance {
		get {
			return _instance;
		}
	}

	/// Interstitial ad instance
	InterstitialAd _interstitial;

	RewardBasedVideoAd _rewardBasedVideo;
	/// <summary>
	/// Guards one-time handler registration on the shared rewarded-video object.
	/// </summary>
	bool _rewardBasedEventHandlersSet;

	void Awake()
	{
		// A second manager destroys its own GameObject, keeping the first as the only instance.
		if (_instance != null && _instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			_instance = this;
		}
		DontDestroyOnLoad( gameObject );
	}

	void OnDestroy()
	{
		// Always destroy any AdView objects you are done with.
		if (_interstitial != null) {
			// Banner views are not tracked here; whoever requested one must destroy it.
			_interstitial.Destroy ();
		}
	}


	/// <summary>
	/// Creates a banner ad view and sets some default event handlers.
	/// </summary>
	public BannerView RequestBanner(AdPosition position, AdSize bannerSize = null)
    {
        string adUnitId = AndroidBannerId;
        // Whatever size is passed in, it is replaced with AdSize.Banner.
        bannerSize = AdSize.Banner;
        BannerView bannerView = new BannerView(adUnitId, bannerSize, position);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		// The manager keeps no reference; the caller owns the view.
		return bannerView;
	}

	/// <summary>
	/// Requests the interstitial.
	/// </summary>
	public void RequestInterstitial()
	{
		string adUnitId = AndroidInterstitialId;
		// Clean up interstitial ad before creating a new one.
		if (_interstitial != null) {
			// Any interstitial still loading or unshown is discarded in favour of the new request.
			_interstitial.Destroy ();
		}
		// Create an interstitial.
		_interstitial = new InterstitialAd(adUnitId);

		// Register for ad events.
		_interstitial.OnAdLoaded += HandleOnAdLoaded;
		_interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		_interstitial.OnAdOpening += HandleOnAdOpening;
		_interstitial.OnAdClosed += HandleOnAdClosed;
		_interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

		// Load an interstitial ad.
		AdRequest request = new AdRequest.Builder().Build();
		_interstitial.LoadAd(request);
	}
	public void RequestRewardBasedVideo()
	{
		// Returning early keeps an already loaded video from being requested again.
		if (_rewardBasedVideo!=null && _rewardBasedVideo.IsLoaded ()) {
			return;
		}
       string adUnitId = AndroidRewardedVideoId;
		// Get singleton reward based video ad reference.
		_rewardBasedVideo = RewardBasedVideoAd.Instance;

		if (!_rewardBasedEventHandlersSet) {
			// RewardBasedVideoAd is a singleton, so handlers should only be registered once.
			_rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			_rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			_rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			_rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			_rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			_rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			_rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

			_rewardBasedEventHandlersSet = true;
		}

		// Create empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// The ad unit id is passed on each load because the video object is shared.
		_rewardBasedVideo.LoadAd(request, adUnitId);
	}

	#region Interstitial callback handlers

	public void HandleOnAdLoaded(object sender, System.EventArgs args)
	{
		if (OnInterstitialLoaded != null) {
			OnInterstitialLoaded.Invoke ();
		}
	}

	public void HandleOnAdFailedToLoad(object sender, System.EventArgs args)
	{
		if (OnInterstitialFailedToLoad != null) {
			OnInterstitialFailedToLoad.Invoke ();
		}
	}

	public void HandleOnAdOpening(object sender, System.EventArgs args)
	{
		if (OnInterstitialOpened != null) {
			OnInterstitialOpened.Invoke ();
		}
	}

	public void HandleOnAdClosed(object sender, System.EventArgs args)
	{
		if (OnInterstitialClosed != null) {
			OnInterstitialClosed.Invoke ();
		}
		// Listeners run before the ad is destroyed and cleared.
		_interstitial.Destroy ();
		_interstitial = null;
	}

	public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
	{
		if (OnInterstitialLeavingApp != null) {
			OnInterstitialLeavingApp.Invoke ();
		}
	}

	#endregion

	#region RewardedVideo callback handlers

	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		if (OnRewardedVideoLoaded != null) {
			OnRewardedVideoLoaded.Invoke ();
		}
	}

	/// <summary>
	/// Failure details in args are not forwarded; listeners get no arguments.
	/// </summary>
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		if (OnRewardedVideoFailedToLoad != null) {
			OnRewardedVideoFailedToLoad.Invoke ();
		}
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		if (OnRewardedVideoOpened != null) {
			OnRewardedVideoOpened.Invoke ();
		}
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		if (OnRewardedVideoStarted != null) {
			OnRewardedVideoStarted.Invoke ();
		}
	}

	/// <summary>
	/// Fires when the reward is earned, not when the video closes; type and amount are only logged,
	/// and only when a listener exists.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		if (OnRewardedVideoEnded != null) {
			string type = args.Type;
			double amount = args.Amount;
			Debug.Log("User rewarded with: " + amount.ToString() + " " + type);
			OnRewardedVideoEnded.Invoke ();
		}
	}

	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		if (OnRewardedVideoClosed != null) {
			OnRewardedVideoClosed.Invoke ();
		}
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		if (OnRewardedVideoLeavingApp != null) {
			OnRewardedVideoLeavingApp.Invoke ();
		}
	}

	#endregion

	/// <summary>
	/// Shows the interstitial.
	/// </summary>
	public bool ShowInterstitial()
	{
		// Once the shown interstitial closes it is destroyed and cleared, so each one shows at most
		// once and RequestInterstitial must run again.
		if (_interstitial != null) {
			if (_interstitial.IsLoaded () == true) {
				_interstitial.Show ();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Shows the rewarded video.
	/// </summary>
	public bool ShowRewardedVideo()
	{
		// Returns false when no load was ever requested or the video is not ready yet.
		if (_rewardBasedVideo!=null) {
			if (_rewardBasedVideo.IsLoaded () == true) {
				_rewardBasedVideo.Show ();
				return true;
			}
		}
		return false;
	}
}
