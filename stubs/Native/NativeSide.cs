// Stand-in for the phone's native side (billing, ads, video offers, analytics, achievements, popups, rating, pages) behind ExternalInterfaceHandler, SponsorPayHandler and SuperSonicHandlerImplementation.
using UnityEngine;

/// <summary>
/// Every request is printed to the engine log with its answer. Purchases answer unpaid and no ad or video
/// offer is available: only a test's own call (ApproveNextPurchase, MakeVideoOfferAvailable) changes that.
/// Other requests (analytics, achievements, popups, rating, pages) are done by printing them.
/// </summary>
public static class NativeSide
{
	static bool mbApproveNextPurchase = false;
	static int miOfferCoins = 0;
	static int miEarnedCoins = 0;

	/// <summary>For tests only: the next purchase is paid.</summary>
	public static void ApproveNextPurchase()
	{
		mbApproveNextPurchase = true;
	}

	/// <summary>For tests only: one video offer worth pCoins is available until it is watched.</summary>
	public static void MakeVideoOfferAvailable(int pCoins)
	{
		miOfferCoins = pCoins;
	}

	/// <summary>
	/// A request by name with its data; the answer is "true" when done (paid, shown) and "false" when not.
	/// </summary>
	public static string SendRequest(string pRequest, string pData)
	{
		string tResult = "true";
		if (pRequest == "InAppConsumable" || pRequest == "InAppNonConsumable")
		{
			tResult = mbApproveNextPurchase ? "true" : "false";
			mbApproveNextPurchase = false;
		}
		else if (pRequest.StartsWith("Show_") && pRequest.EndsWith("_Ads"))
		{
			tResult = "false";
		}
		Debug.Log("Native: " + pRequest + " \"" + pData + "\" -> " + tResult);
		return tResult;
	}

	public static bool VideoOfferAvailable
	{
		get { return miOfferCoins > 0; }
	}

	/// <summary>Plays the available video offer; false when there is none.</summary>
	public static bool PlayVideoOffer()
	{
		Debug.Log("Native: video offer " + (miOfferCoins > 0 ? "watched, " + miOfferCoins + " coins earned" : "not available"));
		miEarnedCoins += miOfferCoins;
		bool tPlayed = miOfferCoins > 0;
		miOfferCoins = 0;
		return tPlayed;
	}

	/// <summary>The coins earned by watched videos and not claimed yet.</summary>
	public static int ClaimVideoCoins()
	{
		int tCoins = miEarnedCoins;
		miEarnedCoins = 0;
		return tCoins;
	}
}
