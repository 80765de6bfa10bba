/*
 * Holds two balances, ordinary and premium coins, on a scene singleton. Every write through either
 * property passes the new total to a static listener, and the increment and decrement methods then
 * ask SaveDBManager to persist that balance.
 */
using UnityEngine;

public class CurrencyManager : MonoBehaviour {

    private static CurrencyManager sInstance;

    /// <summary>
    /// Finds the instance once with FindObjectOfType and caches it. Returns null while no
    /// CurrencyManager exists in the loaded scenes.
    /// </summary>
    public static CurrencyManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<CurrencyManager>();
            }

            return sInstance; 
        }
    }

    public delegate void CoinUpdateEventDelegate(int amount);
    public delegate void PremiumUpdateEventDelegate(int amount);

    /// <summary>
    /// These are static, so subscriptions are shared by every instance and stay set until removed.
    /// </summary>
    public static CoinUpdateEventDelegate CoinUpdateEventReceiver;
    public static PremiumUpdateEventDelegate PremiumUpdateEventReceiver;
    
    private int mCurrentIngameCurrency;
    private int mPremiumCurrency;

    public int CurrentIngameCurrency
    {
        get{ return mCurrentIngameCurrency; }
        set
        {
            mCurrentIngameCurrency = value;

            if (CoinUpdateEventReceiver != null)
            {
                CoinUpdateEventReceiver(mCurrentIngameCurrency);
            }
        }
    }

    public int PremiumCurrency
    {
        get { return mPremiumCurrency; }
        set
        {
            mPremiumCurrency = value;

            if (PremiumUpdateEventReceiver != null)
            {
                PremiumUpdateEventReceiver(mPremiumCurrency);
            }
        }
    }

    void Start()
    {
    }

    public void incrementInGameCurrency(int value)
    {
        // Goes through the property, so listeners hear of the change before it is saved. No clamp
        // is applied: adding 5 to 10 reports 15, and subtracting 20 from 10 reports -10.
        CurrentIngameCurrency += value;

        SaveDBManager.Instance.updateInGameCurrencyInSaveDB();
    }

    public void incrementPremiumCurrency(int value)
    {
        PremiumCurrency += value;

        SaveDBManager.Instance.updatePremiumCurrencyInSaveDB();
    }

    public void decrementInGameCurrency(int value)
    {
        CurrentIngameCurrency -= value;

        SaveDBManager.Instance.updateInGameCurrencyInSaveDB();
    }

    public void decrementPremiumCurrency(int value)
    {
        PremiumCurrency -= value;

        SaveDBManager.Instance.updatePremiumCurrencyInSaveDB();
    }

    void Update()
    {

    }

    private void FireCoinEvent()
    {

    }
}
