// Stand-in for the phone's native SDKs (ads, billing, leaderboards, analytics, sharing, screen
// recording, mail; not the SDKs): each call logs what it was asked. Ads are watched; billing answers
// unpaid and owns nothing unless a test adds a product to paidProducts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class SdkBridge
{
	public static readonly List<string> paidProducts = new List<string>();
	static int bestScore;
	static bool recording, faceCamPermission, faceCamRunning;

	static void Log(string call) { Debug.Log("SdkBridge." + call); }

	public static void SDK_Init() { Log("SDK_Init"); }
	public static void UM_Event(string key) { Log("UM_Event " + key); }
	public static string UM_GetConfigParamForKey(string key) { return ""; }

	public static bool AD_CanPlayAd() { return true; }
	public static void AD_ShowBanner() { Log("AD_ShowBanner"); }
	public static void AD_HideBanner() { Log("AD_HideBanner"); }
	public static void AD_ShowInterstitial() { Log("AD_ShowInterstitial"); }

	public static void AD_PlayAd(Action<int> finished)
	{
		Log("AD_PlayAd watched");
		finished(1);
	}

	public static void PAY_Init(string[] productKeys) { Log("PAY_Init " + string.Join(",", productKeys)); }
	public static Hashtable PAY_GetAllProductPrice() { return new Hashtable(); }
	public static void PAY_PurchaseConsumableProduct(string key, Action<bool, object> done) { Purchase(key, done); }
	public static void PAY_PurchaseNonConsumableProduct(string key, Action<bool, object> done) { Purchase(key, done); }

	static void Purchase(string key, Action<bool, object> done)
	{
		bool paid = paidProducts.Contains(key);
		Log("PAY_Purchase " + key + (paid ? " paid" : " unpaid"));
		done(paid, key);
	}

	public static void PAY_ResortProduct(Action<List<string>> done)
	{
		Log("PAY_ResortProduct owned " + paidProducts.Count);
		done(new List<string>(paidProducts));
	}

	public static bool GC_IsSupport() { return true; }
	public static void GC_Init() { Log("GC_Init"); }
	public static void GC_ShowAchievements() { Log("GC_ShowAchievements"); }
	public static void GC_ShowLeaderboard() { Log("GC_ShowLeaderboard best " + bestScore); }

	public static void GC_ReportGameScore(int score, string leaderboard)
	{
		bestScore = Math.Max(bestScore, score);
		Log("GC_ReportGameScore " + score + " " + leaderboard);
	}

	public static void DF_ShareWithPic(string message, string url, string picture)
	{
		Log("DF_ShareWithPic \"" + message + "\" " + url + " picture " + (File.Exists(picture) ? "found" : "missing"));
	}

	public static bool EP_IsSupport() { return true; }
	public static bool EP_FaceCamIsSupport() { return true; }
	public static bool EP_IsRecording() { return recording; }
	public static void EP_StartRecord() { recording = true; Log("EP_StartRecord"); }
	public static void EP_StopRecord() { recording = false; Log("EP_StopRecord"); }
	public static void EP_ShowMainPage() { Log("EP_ShowMainPage"); }
	public static void EP_ShowSharingModal() { Log("EP_ShowSharingModal"); }
	public static void EP_SetMetadata(string key, object value) { Log("EP_SetMetadata " + key + "=" + value); }
	public static bool EP_FaceCamIsRecordingPermissionGranted() { return faceCamPermission; }
	public static void EP_FaceCamRequestRecordingPermission() { faceCamPermission = true; Log("EP_FaceCamRequestRecordingPermission granted"); }
	public static bool EP_FaceCamIsSessionRunning() { return faceCamRunning; }
	public static void EP_OpenFaceCamera() { faceCamRunning = true; Log("EP_OpenFaceCamera"); }
	public static void EP_CloseFaceCamera() { faceCamRunning = false; Log("EP_CloseFaceCamera"); }

	public static void Tool_EmailNewSupportTicket(string subject, string address, string body) { Log("Tool_EmailNewSupportTicket " + subject + " to " + address); }
}
