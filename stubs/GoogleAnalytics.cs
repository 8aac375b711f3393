// Stand-in for the Google Analytics client: each hit is logged, nothing is sent.
using UnityEngine;

namespace GoogleAnalytics
{
	public static class Client
	{
		public static void SendEventHit(string category, string action, string label, int value) { Debug.Log("Analytics event: " + category + " " + action); }
		public static void SendPageHit(string page, string title, string path, string referrer, string campaign) { Debug.Log("Analytics page: " + page); }
	}
}
