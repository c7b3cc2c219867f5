// Stands in for the phone's native Platform plug-in: billing, feature/full-screen ads, notifications, Flurry analytics, toasts, more games, rating, server time.
using System;
using UnityEngine;

public static class Platform
{
	public static string[] notification = new string[]
	{
		"Pilot, your squadron is waiting. Take off!",
		"Your energy is full. Back to the skies!",
		"New daily tasks are ready. Come and claim your rewards!",
		"It has been a while, pilot. The enemy is advancing!"
	};

	static bool paidForTest;

	// Tests only: later Billing/Restore answers are paid (true) or unpaid (false).
	public static void SetPaidForTest(bool paid) { paidForTest = paid; }

	// Billing answers go to the object "PurchaseManager" by message, ~0.5 s later.
	public static void Billing(int id)
	{
		Debug.Log("Platform.Billing(" + id + ")");
		PluginTimer.SendLater(0.5f, "PurchaseManager", "OnBillingResult", id + "," + (paidForTest ? 1 : 0));
	}

	public static void Restore()
	{
		Debug.Log("Platform.Restore()");
		PluginTimer.SendLater(0.5f, "PurchaseManager", "OnRestoreResult", paidForTest ? "1" : "0");
	}

	// The machine's clock, seconds since 1970 (callers treat > 0 as "server reached").
	public static long GetServerTime() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

	// A server with no record of this player answers 0 (-1 is the caller's "no bonus" value).
	public static int GetBonusCount() { return 0; }

	public static bool IsUnityAdsReady() { return true; }
	public static bool IsFullScreenSmallShowing() { return false; }

	public static void ShowFeatureView() { Debug.Log("Platform.ShowFeatureView()"); }
	public static void HideFeatureView() { Debug.Log("Platform.HideFeatureView()"); }
	public static void ShowFullScreenSmall() { Debug.Log("Platform.ShowFullScreenSmall()"); }
	public static void HideFullScreenSmall() { Debug.Log("Platform.HideFullScreenSmall()"); }
	public static void ShowMoreGames() { Debug.Log("Platform.ShowMoreGames()"); }
	public static void Rating() { Debug.Log("Platform.Rating()"); }
	public static void ToastShort(string text) { Debug.Log("Platform.ToastShort(\"" + text + "\")"); }
	public static void ToastLong(string text) { Debug.Log("Platform.ToastLong(\"" + text + "\")"); }

	public static void setNotification(int id, int a, int b, string text) { Debug.Log("Platform.setNotification(" + id + ", " + a + ", " + b + ", \"" + text + "\")"); }
	public static void cancleAllNotification() { Debug.Log("Platform.cancleAllNotification()"); }

	public static void flurryEvent_achievement(int index, int star) { Debug.Log("Platform.flurryEvent_achievement(" + index + ", " + star + ")"); }
	public static void flurryEvent_box(int count) { Debug.Log("Platform.flurryEvent_box(" + count + ")"); }
	public static void flurryEvent_buylevel(int level) { Debug.Log("Platform.flurryEvent_buylevel(" + level + ")"); }
	public static void flurryEvent_challenge(int a, int b, int c) { Debug.Log("Platform.flurryEvent_challenge(" + a + ", " + b + ", " + c + ")"); }
	public static void flurryEvent_guide_first(int step) { Debug.Log("Platform.flurryEvent_guide_first(" + step + ")"); }
	public static void flurryEvent_guide_rate() { Debug.Log("Platform.flurryEvent_guide_rate()"); }
	public static void flurryEvent_level(int level, int state) { Debug.Log("Platform.flurryEvent_level(" + level + ", " + state + ")"); }
	public static void flurryEvent_plane(int index) { Debug.Log("Platform.flurryEvent_plane(" + index + ")"); }
	public static void flurryEvent_store(int kind, int index, int level) { Debug.Log("Platform.flurryEvent_store(" + kind + ", " + index + ", " + level + ")"); }
}
