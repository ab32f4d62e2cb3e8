/*
 * Test panel for AdmobManager: buttons request and show banners, interstitials and rewarded videos
 * directly with no readiness checks. The On... callbacks append a line to infoLabel for each ad
 * event, and ClearInfo resets the log.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

namespace Velnotia.Admob
{
	public class SampleSceneController : MonoBehaviour
	{
		public Text infoLabel;
		BannerView banner;

		void Awake()
		{
			DontDestroyOnLoad(this.gameObject);
		}

		public void ShowTopBanner()
		{
			// Destroying the old view first keeps at most one banner alive.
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

		public void LoadInterstitial()
		{
			AdmobManager.Instance.RequestInterstitial ();
		}
		public void ShowInterstitial()
		{
			// The shown-or-not result is ignored; a failed show only appears as a missing "opened"
			// line.
			AdmobManager.Instance.ShowInterstitial ();
		}
		public void LoadRewardedVideo()
		{
			AdmobManager.Instance.RequestRewardBasedVideo ();
		}
		public void ShowRewardedVideo()
		{
			AdmobManager.Instance.ShowRewardedVideo ();
		}

		public void ClearInfo()
		{
			// Replaces the whole log with its header line.
			infoLabel.text = "Info:\n";
		}

		public void OnInterstitialLoaded()
		{
			infoLabel.text += "Interstitial Loaded\n";
		}
		public void OnInterstitialFailedToLoad()
		{
			infoLabel.text += "Interstitial failed to load\n";
		}
		public void OnInterstitialOpened()
		{
			infoLabel.text += "Interstitial opened\n";
		}
		public void OnInterstitialClosed()
		{
			infoLabel.text += "Interstitial closed\n";
		}
		public void OnInterstitialLeavingApp()
		{
			infoLabel.text += "Interstitial leaving app\n";
		}

		public void OnRewardedVideolLoaded()
		{
			infoLabel.text += "Rewarded Video loaded\n";
		}
		public void OnRewardedVideoFailedToLoad()
		{
			infoLabel.text += "Rewarded Video failed to load\n";
		}
		public void OnRewardedVideoOpened()
		{
			infoLabel.text += "Rewarded Video opened\n";
		}
		public void OnRewardedVideoClosed()
		{
			infoLabel.text += "RewardedV ideo closed\n";
		}
		public void OnRewardedVideoLeavingApp()
		{
			infoLabel.text += "Rewarded Video clicked. Leaving app...\n";
		}
		public void OnRewardedVideoStarted()
		{
			infoLabel.text += "Rewarded  Video started\n";
		}
		public void OnRewardedVideoEnded()
		{
			infoLabel.text += "Rewarded  Video ended. Get your reward!\n";
		}
	}
}
