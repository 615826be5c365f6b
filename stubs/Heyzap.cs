// Stand-in for Heyzap, the rewarded video ads plugin: an ad is always there; showing and fetching are logged.
using UnityEngine;

namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public static bool IsAvailable() { return true; }
		public static void Show() { Debug.Log("Heyzap: showing incentivized ad"); }
		public static void Fetch() { Debug.Log("Heyzap: fetching incentivized ad"); }
	}
}
