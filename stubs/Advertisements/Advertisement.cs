// Stand-in for the ad service: it shows no real ad.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// The stand-in always has an ad to show.
		public static bool isReady()
		{
			return true;
		}

		// Shows no ad and reports a finished ad at once.
		public static void Show(string placementId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
