// Stand-in for the Unity Ads legacy package (UnityEngine.Advertisements): ads are always ready and finish at once; nothing is shown.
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

		public static void Show() { }

		public static void Show(string placementId, ShowOptions options)
		{
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
