// Checks the Java call each public job of InAppPurchaseBinding hands over, as the Unity stand-in
// prints it, and LitJson's OrderedDictionaryEnumerator. Ends with "N passed, N failed".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using static InAppPurchase.InAppPurchaseBinding;

public static class BindingTests
{
	/// <summary>
	/// These tallies are kept across all checks; Main prints them at the end and turns a nonzero
	/// failed count into exit code 1.
	/// </summary>
	static int passed, failed;

	/// <summary>
	/// Records one result; only failures are printed, together with the text that was actually
	/// seen.
	/// </summary>
	static void Check(bool ok, string got)
	{
		if (ok) passed++;
		else { failed++; Console.WriteLine("FAIL: " + got); }
	}

	/// <summary>javaCall is the connector method with its arguments after the activity.</summary>
	static void Expect(string javaCall, Action job)
	{
		// Swaps console output for a StringWriter so the one line AndroidJavaObject.CallStatic
		// writes during job is captured, then restores it before Check so a FAIL line reaches the
		// real console.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		job();
		Console.SetOut(console);
		string got = printed.ToString().Trim();
		// Inserts the activity argument after the '(' and prefixes the connector class name, so
		// RequestGetInventory(Shop) is compared as
		// ...InAppBillingConnector.RequestGetInventory(com.unity3d.player.UnityPlayer.currentActivity,
		// Shop); Replace acts on every '(', and each expected call here has just one.
		Check(got == "jp.co.norlera.games.remonster.InAppBillingConnector." + javaCall.Replace("(", "(com.unity3d.player.UnityPlayer.currentActivity, "), got);
	}

	public static int Main()
	{
		// Overloads without a name argument are expected to send InAppPurchase in its place.
		Expect("SetupInAppBillingService(InAppPurchase, YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY)", () => Connect_Setup());
		Expect("SetupInAppBillingService(Shop, YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY)", () => Connect_Setup("Shop"));
		Expect("RequestProductData(InAppPurchase, gem, p1)", () => Connect_RequestProductData("gem", "p1"));
		Expect("RequestProductData(Shop, gem, p1)", () => Connect_RequestProductData("Shop", "gem", "p1"));
		Expect("RequestProductSubsData(InAppPurchase, pass, p2)", () => Connect_RequestProductSubsData("pass", "p2"));
		Expect("RequestProductSubsData(Shop, pass, p2)", () => Connect_RequestProductSubsData("Shop", "pass", "p2"));
		Expect("RequestGetInventory(InAppPurchase)", () => Connect_RequestGetInventory());
		Expect("RequestGetInventory(Shop)", () => Connect_RequestGetInventory("Shop"));
		// Restore is expected to hand over the same RequestGetInventory call, as ReceiptVerifyTest
		// is below with ReceiptVerify.
		Expect("RequestGetInventory(InAppPurchase)", () => Connect_RequestRestore());
		Expect("RequestGetInventory(Shop)", () => Connect_RequestRestore("Shop"));
		// The overload without a flag is expected to send True; string.Join prints bools as True
		// or False.
		Expect("RequestTransactionFinish(InAppPurchase, gem, True, 3)", () => Connect_RequestTransactionFinish("gem", 3));
		Expect("RequestTransactionFinish(InAppPurchase, gem, False, 3)", () => Connect_RequestTransactionFinish("gem", false, 3));
		Expect("RequestTransactionFinish(Shop, gem, False, 3)", () => Connect_RequestTransactionFinish("Shop", "gem", false, 3));
		Expect("RequestTransactionFinish(InAppPurchase, gem, False, 3, {}, sig)", () => Connect_RequestTransactionFinish("gem", false, 3, "{}", "sig"));
		Expect("ReceiptVerify(InAppPurchase, cmVj)", () => Connect_ReceiptVerify("cmVj"));
		Expect("ReceiptVerify(Shop, cmVj)", () => Connect_ReceiptVerify("Shop", "cmVj"));
		Expect("ReceiptVerify(Shop, cmVj)", () => Connect_ReceiptVerifyTest("Shop", "cmVj"));

		// Keys are given out of alphabetical order, so an enumerator that sorted them would give a
		// before b and fail; each value is compared by reference with the object paired to its
		// key, so a correct run builds "b=ok a=ok ".
		JsonData first = new JsonData(), second = new JsonData();
		var pairs = new List<KeyValuePair<string, JsonData>> {
			new KeyValuePair<string, JsonData>("b", first), new KeyValuePair<string, JsonData>("a", second) };
		IDictionaryEnumerator entries = new OrderedDictionaryEnumerator(pairs.GetEnumerator());
		string order = "";
		while (entries.MoveNext()) {
			DictionaryEntry entry = (DictionaryEntry)entries.Current;
			order += entry.Key + (entry.Value == ((string)entry.Key == "b" ? first : second) ? "=ok " : "=wrong ");
		}
		Check(order == "b=ok a=ok ", "ordered enumerator: " + order);

		Console.WriteLine(passed + " passed, " + failed + " failed");
		// The exit code is 0 only when no check failed.
		return failed == 0 ? 0 : 1;
	}
}
