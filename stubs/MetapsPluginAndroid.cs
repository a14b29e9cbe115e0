// Stand-in for the offer wall plugin (MetapsPluginAndroid). It prints the calls it would make.
// It never grants points by itself: as a reward service here it answers "nothing earned", so its
// retrievePoints event is never raised by it.
using System;
using UnityEngine;

public static class MetapsPluginAndroid
{
	public class Offer { }

	public static event Action<int, Offer> retrievePoints;
	public static event Action<Offer> finalizeOfferOnError;

	static bool initialized;

	public static int SdkModeProduction() => 0;

	public static void Initialize(string clientId, string applicationId, string applicationKey, bool debug, int sdkMode)
	{
		Debug.Log($"[offer wall] initialize client {clientId}, application {applicationId}");
		initialized = true;
	}

	public static bool IsInitializationFinished() => initialized;

	public static void LaunchOfferWall(string endUserId, string scenario) => Debug.Log($"[offer wall] shown for user {endUserId}");

	public static void RunInstallReport() => Debug.Log("[offer wall] install report");
}
