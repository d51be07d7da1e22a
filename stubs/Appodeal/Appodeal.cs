// Stand-in for the Appodeal ad SDK: only what ADhunahpu calls. It shows no ad; it counts each request for the host.
using System.Collections.Generic;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 3;

		// Read by the host: the ad types asked for, in order.
		public static readonly List<int> Requests = new List<int>();

		public static void show(int adTypes)
		{
			Requests.Add(adTypes);
		}
	}
}
