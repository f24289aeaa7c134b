// The game's part: calls each public job of InAppPurchaseBinding once with sample values.
using InAppPurchase;

public static class Example
{
	/// <summary>
	/// Runs each public call once in sequence, with sample product IDs and payloads; each call
	/// hands exactly one static call over to the Java connector class.
	/// </summary>
	public static void Main()
	{
		InAppPurchaseBinding.Connect_Setup();
		InAppPurchaseBinding.Connect_RequestProductData("gem_pack_100", "payload-0001");
		InAppPurchaseBinding.Connect_RequestProductSubsData("monthly_pass", "payload-0002");
		InAppPurchaseBinding.Connect_RequestGetInventory();
		InAppPurchaseBinding.Connect_RequestRestore();
		// This two-argument overload sends true as the flag, so it differs from the next call only
		// in that flag; the call after that also passes the purchase JSON and a signature string.
		InAppPurchaseBinding.Connect_RequestTransactionFinish("gem_pack_100", 1);
		InAppPurchaseBinding.Connect_RequestTransactionFinish("gem_pack_100", false, 1);
		InAppPurchaseBinding.Connect_RequestTransactionFinish("gem_pack_100", true, 1, "{\"productId\":\"gem_pack_100\"}", "c2lnbmF0dXJl");
		InAppPurchaseBinding.Connect_ReceiptVerify("eyJwdXJjaGFzZVRva2VuIjoidG9rZW4xIn0=");
		InAppPurchaseBinding.Connect_ReceiptVerifyTest("eyJwdXJjaGFzZVRva2VuIjoidG9rZW4xIn0=");
	}
}
