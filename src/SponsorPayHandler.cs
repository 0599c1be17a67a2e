using UnityEngine;

/// <summary>
/// The game's wrapper of SponsorPay video offers: asks the native side whether an offer is available,
/// plays it ("CLOSE_FINISHED" once watched), then claims the coins it earned.
/// </summary>
public class SponsorPayHandler : MonoBehaviour {
    public delegate void OfferCallBack(bool pAvailable);
    public delegate void EngagementCallBack(string pStatus);
    public delegate void ClaimCallBack(int pCurrencyValue, string pStatus);

    private static SponsorPayHandler mInstance = null;
    public static SponsorPayHandler Instance
    {
        get
        {
            if (mInstance == null)
            {
                //__ Variables __//
                GameObject tTempObj;

                tTempObj = new GameObject();
                tTempObj.name = "SponsorPayHandler";

                mInstance = tTempObj.AddComponent<SponsorPayHandler>();
                DontDestroyOnLoad(tTempObj);
            }

            return mInstance;
        }
    }

    public void RequestMBEOffersWithCallBack(OfferCallBack pCallBack)
    {
        pCallBack(NativeSide.VideoOfferAvailable);
    }

    public void StartMBEEngagementWitcallBack(EngagementCallBack pCallBack)
    {
        pCallBack(NativeSide.PlayVideoOffer() ? "CLOSE_FINISHED" : "ERROR");
    }

    public void ClaimCoins(ClaimCallBack pCallBack)
    {
        int tCoins = NativeSide.ClaimVideoCoins();
        pCallBack(tCoins, tCoins > 0 ? "SUCCESS" : "NO_COINS");
    }
}
