// Stand-in for the Unity Ads service: shows no video, logs the show and reports the result set here on the next frame.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool isReady() { return ready; }

		public static void Show(string placement, ShowOptions options)
		{
			Debug.Log("Unity Ads video shown");
			ShowResult outcome = result;
			Host.NextFrame(() => options.resultCallback(outcome));
		}
	}
}
