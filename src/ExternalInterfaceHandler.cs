using UnityEngine;

/// <summary>
/// The game's bridge to the phone's native side: purchases, ads, analytics, achievements, popups, rating,
/// the Facebook page and quit. Each request goes to the native side; its answer comes back through the
/// callback with the request type and data, "true" meaning done (for a purchase: paid).
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour {
    public delegate void ReceivedCallBack(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result);

    private static ExternalInterfaceHandler mInstance = null;
    public static ExternalInterfaceHandler Instance
    {
        get
        {
            if (mInstance == null)
            {
                //__ Variables __//
                GameObject tTempObj;

                tTempObj = new GameObject();
                tTempObj.name = "ExternalInterfaceHandler";

                mInstance = tTempObj.AddComponent<ExternalInterfaceHandler>();
                DontDestroyOnLoad(tTempObj);
            }

            return mInstance;
        }
    }

    public void SendRequest(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData = null, ReceivedCallBack pCallBack = null)
    {
        string result = NativeSide.SendRequest(eRequestType.ToString(), strRequestedData);

        // GuiStore hides its rate button once this key is set.
        if (eRequestType == eEXTERNAL_REQ_TYPE.RateApplication && result == "true")
        {
            PlayerPrefs.SetInt("IsRateAPPDone", 1);
        }

        if (pCallBack != null)
        {
            pCallBack(eRequestType, strRequestedData, result);
        }

        if (eRequestType == eEXTERNAL_REQ_TYPE.ApplicationQuit)
        {
            Application.Quit();
        }
    }
}
