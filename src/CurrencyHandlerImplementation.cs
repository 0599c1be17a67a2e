/*
 * Keeps the player's candy count in PlayerPrefs under the "Currency" key, using miCurrencyCount as
 * a cache that every read, add or deduct reloads from storage. A missing key is seeded with 2000.
 * AddCurrency and DeductCurrency change the count, save it and then invoke _UpdateCallBack.
 * OnDestroy invokes _DestroyCallBack so a holder can drop its reference.
 */
using UnityEngine;

//Candies mechanics
public class CurrencyHandlerImplementation : MonoBehaviour
{

    public delegate void DestroyCallBack();
    public DestroyCallBack _DestroyCallBack;

    public delegate void UpdateCallBack();
    public UpdateCallBack _UpdateCallBack;


    int miCurrencyCount = 0;

    int miDefaultCurrency = 2000;


    //on Startup, we checked remaining candies
    void Start()
    {

        int iCandies = Currency;

        if (iCandies <= 0)
        {
            Debug.Log("Out Of Candies");
        }
    }

    //-----------------------------------------------

    //Candies that user hold
    public int Currency
    {
        get
        {
            if (PlayerPrefs.HasKey("Currency"))
            {
                miCurrencyCount = PlayerPrefs.GetInt("Currency");
            }
            else
            {
                // Reading also writes: the first read on a fresh install stores 2000 without
                // calling PlayerPrefs.Save.
                PlayerPrefs.SetInt("Currency", miDefaultCurrency);
                miCurrencyCount = miDefaultCurrency;
            }
            return miCurrencyCount;
        }
    }

    private void Save()
    {
        PlayerPrefs.SetInt("Currency", miCurrencyCount);
        PlayerPrefs.Save();
    }
    //--------------------------------------------

	//Adding candies to User account
    public void AddCurrency(int pCurrency)
    {
        if (PlayerPrefs.HasKey("Currency"))
        {
            miCurrencyCount = PlayerPrefs.GetInt("Currency");
        }
        else
        {
            PlayerPrefs.SetInt("Currency", miDefaultCurrency);
            miCurrencyCount = miDefaultCurrency;
        }

        // Rejects any change that would leave the count at zero or below: 100 plus -100 gives 0
        // and is skipped. Save and the callback still run either way.
        if (miCurrencyCount + pCurrency > 0)
        {
            miCurrencyCount += pCurrency;
        }

        Save();

        if (_UpdateCallBack != null)
        {
            _UpdateCallBack();
        }

    }

	//Deducting candies to User account
    public void DeductCurrency(int pCurrency)
    {

        if (PlayerPrefs.HasKey("Currency"))
        {
            miCurrencyCount = PlayerPrefs.GetInt("Currency");
        }
        else
        {
            PlayerPrefs.SetInt("Currency", miDefaultCurrency);
            miCurrencyCount = miDefaultCurrency;
        }

        // Unlike AddCurrency, an exact zero is allowed: deducting 100 from 100 leaves 0, while
        // deducting 150 from 100 leaves the count at 100.
        if (miCurrencyCount - pCurrency >= 0)
        {
            miCurrencyCount -= pCurrency;
        }

        Save();

        if (_UpdateCallBack != null)
        {
            _UpdateCallBack();
        }

    }

	//Methods to be called on destroy
    void OnDestroy()
    {
        if (_DestroyCallBack != null)
        {
            _DestroyCallBack();
        }
    }
}
