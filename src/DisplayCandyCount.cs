/*
 * Shows the candy count on this object's GUIText, or on its TextMesh if there is no GUIText. Start
 * registers CandyCountUpdated with the currency handler once, guarded by mbRegister, and writes
 * the current count. Each later add or deduct then rewrites the text.
 */
using UnityEngine;



public class DisplayCandyCount : MonoBehaviour
{
    private GUIText _GUIText;
    private TextMesh _TextMesh;

    bool mbRegister = false;

    void Start()
    {

        if (!mbRegister)
        {

            _GUIText = GetComponent<GUIText>();
            _TextMesh = GetComponent<TextMesh>();

            if (CurrencyHandler.Instance != null)
            {
                // Using += keeps any other listeners. Getting Instance creates the handler object
                // if none exists.
                CurrencyHandler.Instance._UpdateCallBack += CandyCountUpdated;

                if (_GUIText != null)
                {
                    _GUIText.text = "" + CurrencyHandler.Instance.Currency;
                }
                else if (_TextMesh != null)
                {
                    _TextMesh.text = "" + CurrencyHandler.Instance.Currency;
                }
            }
            mbRegister = true;
        }
    }

    void CandyCountUpdated()
    {
        int iCurrency = CurrencyHandler.Instance.Currency;

        if (_GUIText != null)
        {
            _GUIText.text = "" + iCurrency;
        }
        else if (_TextMesh != null)
        {
            _TextMesh.text = "" + iCurrency;
        }
    }
}
