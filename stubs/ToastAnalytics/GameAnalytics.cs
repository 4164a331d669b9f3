// Stand-in for the Toast Analytics SDK (Toast.Analytics.GameAnalytics): prints what is logged.
using UnityEngine;

namespace Toast.Analytics
{
	public static class GameAnalytics
	{
		/// <summary>
		/// Every call here only logs and returns 0; nothing is sent to the analytics service.
		/// </summary>
		public static int initializeSdk(string appId, string companyId, string appVersion, bool useLoggingUserId)
		{
			Debug.Log("[analytics] toast init: version " + appVersion);
			return 0;
		}

		public static int setUserId(string userId, bool useCampaignOrPromotion)
		{
			Debug.Log("[analytics] toast user: " + userId);
			return 0;
		}

		public static int traceActivation()
		{
			Debug.Log("[analytics] toast activation");
			return 0;
		}

		public static int traceEvent(string eventType, string param1, string param2, string param3, double value, int level)
		{
			Debug.Log("[analytics] toast " + eventType + ": " + param1 + " / " + param2 + " / " + param3);
			return 0;
		}

		public static int tracePurchase(string itemCode, float payment, float unitCost, string currency, int level)
		{
			Debug.Log("[analytics] toast purchase: " + itemCode + " " + payment + " " + currency);
			return 0;
		}
	}
}
