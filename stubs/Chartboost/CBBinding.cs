// Stand-in for Chartboost's CBBinding: there is no ad service here.
namespace Chartboost
{
	public static class CBBinding
	{
		public static void showInterstitial (string location)
		{
			UnityEngine.Debug.Log("Chartboost: an interstitial was asked for, no ad service here.");
		}
	}
}
