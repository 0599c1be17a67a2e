using UnityEngine;

/// <summary>
/// Talks to the native side's SuperSonic video offers. _CampaignAvailable follows the native side and each
/// change is reported through _OperationOfferAvalibleCallBack. A watched offer credits its coins to the
/// currency before _OperationClaimCoinCallBack reports them.
/// </summary>
public class SuperSonicHandlerImplementation : MonoBehaviour
{
    public delegate void OperationInitCallBack(bool pAvailable);
    public delegate void OperationOfferAvalibleCallBack(bool pAvailable);
    public delegate void OperationClaimCoinCallBack(int pNumCoins, string pStatus);

    public OperationInitCallBack _OperationInitCallBack;
    public OperationOfferAvalibleCallBack _OperationOfferAvalibleCallBack;
    public OperationClaimCoinCallBack _OperationClaimCoinCallBack;

    public bool _CampaignAvailable = false;

    void Awake()
    {
        _CampaignAvailable = NativeSide.VideoOfferAvailable;
    }

    void Start()
    {
        if (_OperationInitCallBack != null)
            _OperationInitCallBack(_CampaignAvailable);
    }

    void Update()
    {
        if (_CampaignAvailable != NativeSide.VideoOfferAvailable)
        {
            _CampaignAvailable = NativeSide.VideoOfferAvailable;
            if (_OperationOfferAvalibleCallBack != null)
                _OperationOfferAvalibleCallBack(_CampaignAvailable);
        }
    }

    public void LaunchOffer()
    {
        if (NativeSide.PlayVideoOffer())
        {
            int tCoins = NativeSide.ClaimVideoCoins();
            CurrencyHandler.Instance.AddCurrency(tCoins);
            if (_OperationClaimCoinCallBack != null)
                _OperationClaimCoinCallBack(tCoins, "SUCCESS");
        }
    }

    public delegate void DestroyCallBack();
    public DestroyCallBack _DestroyCallBack;

    /// <summary>
    /// Lets SuperSonicHandler drop its static reference.
    /// </summary>
    void OnDestroy()
    {
        if (_DestroyCallBack != null)
        {
            _DestroyCallBack();
        }
    }
}
