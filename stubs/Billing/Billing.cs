// Stand-in for the phone's store billing (in-app purchase): no store is reached, a purchase answers unpaid;
// only a test's own call makes it answer paid (`call Billing.set_Paid true`).
using UnityEngine;

public static class Billing
{
	public static bool Paid { get; set; }

	public static void Purchase(string sku, System.Action<bool> result)
	{
		Debug.Log("[store] " + sku + (Paid ? ": paid" : ": not paid"));
		result(Paid);
	}
}
