// Stand-in for the Unity Ads legacy package (UnityEngine.Advertisements): ads are always ready and finish at once; a shown ad prints an "ad:" line, as the host shows what is on screen.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool IsReady() { return true; }

		public static bool IsReady(string placementId) { return true; }

		public static void Show() { StandIn.Runtime.Output.WriteLine("ad: Unity Ads video"); }

		public static void Show(string placementId, ShowOptions options)
		{
			StandIn.Runtime.Output.WriteLine("ad: Unity Ads " + placementId);
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
