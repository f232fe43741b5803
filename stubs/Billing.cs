// Stand-in for the app store's billing service: nothing is sold. Every purchase answers unpaid; only a
// test's own call may set paid.
using System;

public static class Billing
{
	public static bool paid;

	public static bool purchaseProduct (string productId) {
		Console.WriteLine ("[billing] " + productId + (paid ? ": paid" : ": not paid"));
		return paid;
	}
}
