/*
 * Tracks an energy meter that refills over time, both while the game runs and across time spent
 * away. Update drives a small state machine: startEnergyTimer arms it, accumulated frame time is
 * compared to a threshold built from reference timestamps, and each crossing adds
 * energyIncrementFactor. Energy changes are persisted with a timestamp through SavedData. On Start
 * and on resume from pause, the meter is rebuilt from saved energy plus one unit per whole
 * interval since the saved timestamp, capped at maxEnergy. Listeners hear of every change through
 * the static delegate fired by the CurrentEnergy setter.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class EnergyManager : MonoBehaviour
{
    private static EnergyManager sInstance;
    public static EnergyManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<EnergyManager>();
            }

            return sInstance;
        }
    }

    public delegate void EneryUpdateEventDelegate(int amount);

    public int maxEnergy = 10;
    public int noOfEnergyDivision = 10;
    public static EneryUpdateEventDelegate EneryUpdateEventReceiver;

    private int energyIncrementFactor;//This is value which is incremented to the current energy
    private int energyIncrementTimeInterval = 300;

    int mCurrentEnergy;

    int dateAsInt;

    public int CurrentEnergy
    {
        get { return mCurrentEnergy; }
        set
        {
            mCurrentEnergy = value;

            if (EneryUpdateEventReceiver != null)
            {
                EneryUpdateEventReceiver(mCurrentEnergy);
            }
        }
    }


    public int getCurrentEnergy()
    {
        return CurrentEnergy;
    }

    public int getMaxEnergy()
    {
        return maxEnergy;
    }

    public void incrementEnenrgy()
    {
        if (CurrentEnergy < maxEnergy)
        {
            CurrentEnergy += energyIncrementFactor;
        }

        // The timestamp is saved even when energy is already full, so offline refills are counted
        // from this moment.
        saveEnergy();
        saveLastIncrementEnergyTimeStamp();


    }


    public void incrementEnenrgyAtReward(int Value)
    {
        if (CurrentEnergy < maxEnergy)
        {
            CurrentEnergy += Value;
        }

        saveEnergy();
        saveLastIncrementEnergyTimeStamp();


    }


    public void decrementEnenrgy()
    {
        if (CurrentEnergy > 0)
        {
            CurrentEnergy -= energyIncrementFactor;
        }

        saveEnergy();
        saveLastDecrementEnergyTimeStamp();

    }

    public void decrementEnenrgy(int decrementamt_)
    {
        if (CurrentEnergy > 0)
        {
            CurrentEnergy -= decrementamt_;
        }
        // decrementedEnergy is set only when the subtraction lands on exactly 0.
        // energyTimerStartstate clears it again.
        if (CurrentEnergy == 0)
            decrementedEnergy = true;

        saveEnergy();
        saveLastDecrementEnergyTimeStamp();

    }

    float EtempCounter = 0;
    public int EtimeCounter = 0;
    public int lastSavedEnergyTimeStamp = 0;

    enum EnergyTimerStates
    {
        E_None,
        E_Start,
        E_Stop,
        E_Restart,
        E_StartTimer
    };
    /// <summary>
    /// Defaults to E_None, so Update does nothing until startEnergyTimer or
    /// restartEnergyOnTimerReached is called. Start calls neither.
    /// </summary>
    EnergyTimerStates energyStates;

    public bool decrementedEnergy = false;

    public int referenceTimeStamp = 0;
    public int referenceTimeStamp1 = 0;
    int diff = 0;
    /// <summary>
    /// Arms the running timer from the current timestamp. When getCheatRefTimestamp is negative,
    /// its size is added to referenceTimeStamp1, which lengthens the first interval. For example, a
    /// reference of 1000 and a value of -50 give a threshold of 1000 + 50 + 300 = 1350 instead of
    /// 1300.
    /// </summary>
    public void startEnergyTimer()
    {
        EtempCounter = 0;
        energyStates = EnergyTimerStates.E_Start;
        referenceTimeStamp = TimerManager.Instance.getCurrentTimestamp();
        referenceTimeStamp1 = TimerManager.Instance.getCurrentTimestamp();
        diff = TimerManager.Instance.getCheatRefTimestamp();
        if (diff < 0)
        {
            diff = diff * -1;
            referenceTimeStamp1 = referenceTimeStamp + diff;
            Debug.Log(referenceTimeStamp1 + " ***TIME CHEAT*** ");
        }
    }

    public void saveLastIncrementEnergyTimeStamp()
    {
        lastSavedEnergyTimeStamp = TimerManager.Instance.getCurrentTimestamp();
        SavedData.StoreData(SavedData.INT_PREF.PREF_ENERGY_TIMESTAMP, lastSavedEnergyTimeStamp);
    }

    public void saveLastDecrementEnergyTimeStamp()
    {
        lastSavedEnergyTimeStamp = TimerManager.Instance.getCurrentTimestamp();
        SavedData.StoreData(SavedData.INT_PREF.PREF_ENERGY_TIMESTAMP, lastSavedEnergyTimeStamp);
    }

    public int getLastSavedEnergyTimeStamp()
    {
        lastSavedEnergyTimeStamp = SavedData.GetData(SavedData.INT_PREF.PREF_ENERGY_TIMESTAMP);
        return lastSavedEnergyTimeStamp;
    }

    /// <summary>
    /// Rebuilds energy from saved values. The gap since the last saved timestamp is divided by
    /// energyIncrementTimeInterval using integer division, added to the saved energy, and capped at
    /// maxEnergy. With a saved time of 1000, a current time of 1900 and saved energy of 4, 900 /
    /// 300 = 3 units give 7.
    /// </summary>
    public void setAccummulatedEnergy()
    {
        int lastSavedTimeStamp = getLastSavedEnergyTimeStamp();
        int currentTimeStamp = TimerManager.Instance.getCurrentTimestamp();

        int difference = currentTimeStamp - lastSavedTimeStamp;
        Debug.Log(getLastSavedEnergy() + "  " + lastSavedTimeStamp + " diff " + difference + " " + ((difference) / energyIncrementTimeInterval));

        int diffValue = TimerManager.Instance.getCheatRefTimestamp();
        // A clock set back makes difference negative; if it stays negative, no energy is added
        // below.
        if (difference < 0)
        {
            // A negative cheat reference only resets referenceTimeStamp1 and leaves difference
            // negative. Otherwise referenceTimeStamp1 is added to difference.
            if (diffValue < 0)
            {
                diffValue = diffValue * -1;
                referenceTimeStamp1 = referenceTimeStamp + diffValue;
                Debug.Log(referenceTimeStamp1 + " ***TIME CHEAT*** ");
            }
            else
                difference = difference + referenceTimeStamp1;
        }

        // A stored timestamp of 0 is treated as a first run: the meter starts full and saved
        // energy is not read.
        if (lastSavedTimeStamp == 0)
        {
            CurrentEnergy = maxEnergy;
            return;
        }

        // Mathf.Max keeps a negative gap from removing energy. Gaps shorter than one interval add
        // nothing, for example 299 / 300 = 0.
        int energyAddition = Mathf.Max(0, (difference) / energyIncrementTimeInterval);
        int lastEnergy = getLastSavedEnergy();
        CurrentEnergy = lastEnergy;
        CurrentEnergy += energyAddition;
        if (CurrentEnergy >= maxEnergy)
            CurrentEnergy = maxEnergy;
    }

    public void restartEnergyOnTimerReached()
    {
        energyStates = EnergyTimerStates.E_Restart;
    }

    public void saveEnergy()
    {
        SavedData.StoreData(SavedData.INT_PREF.PREF_ENERGY, getCurrentEnergy());
    }


    public int getLastSavedEnergy()
    {
        return SavedData.GetData(SavedData.INT_PREF.PREF_ENERGY);
    }

    /// <summary>
    /// Adds rather than sets, caps at maxEnergy, and saves the energy but not the timestamp.
    /// </summary>
    public void setEnergyVal(int energy)
    {
        CurrentEnergy += energy;
        if (CurrentEnergy >= maxEnergy)
            CurrentEnergy = maxEnergy;

        saveEnergy();
    }

    public bool isEnergyZero()
    {
        if (getCurrentEnergy() == 0)
            return true;
        return false;
    }

    void Start()
    {
        // This is integer division. The default 10 / 10 gives one energy per step, more divisions
        // than maxEnergy give 0, and a noOfEnergyDivision of 0 throws DivideByZeroException.
        energyIncrementFactor = maxEnergy / noOfEnergyDivision;
        Debug.Log(" energyIncrementFactorenergyIncrementFactor " + energyIncrementFactor);
        // Setting full first fires the listener, then setAccummulatedEnergy overwrites the value
        // from saved data.
        CurrentEnergy = maxEnergy;
        setAccummulatedEnergy();
    }

    void CbOnApplicationPause(bool pause)
    {
        if (!pause)
        {
            energyIncrementFactor = maxEnergy / noOfEnergyDivision;
            CurrentEnergy = maxEnergy;
            setAccummulatedEnergy();
        }
    }

    void Update()
    {

        switch (energyStates)
        {
            case EnergyTimerStates.E_None:
                break;

            case EnergyTimerStates.E_Start:

                float timeElapsed = Time.deltaTime;
                EtempCounter = EtempCounter + timeElapsed;

                // Whole seconds of frame time since the last reset, offset by referenceTimeStamp.
                // With both references at 1000, the step fires once more than 300 seconds have
                // accumulated, at 1301 > 1300.
                EtimeCounter = (int)EtempCounter + referenceTimeStamp;

                if (EtimeCounter > increaseEnergyTime())
                {
                    // From here on the threshold uses referenceTimeStamp, so any extra length
                    // added by startEnergyTimer applies to the first interval only.
                    referenceTimeStamp1 = referenceTimeStamp;
                    energyStates = EnergyTimerStates.E_Restart;
                }


                // Energy reaching 0 starts the external timer once. startTimerOnce stays set until
                // the next E_Restart.
                if (CurrentEnergy == 0 && !startTimerOnce)
                {
                    startTimerOnce = true;
                    energyStates = EnergyTimerStates.E_StartTimer;
                }


                break;

            case EnergyTimerStates.E_Stop:

                break;

            case EnergyTimerStates.E_Restart:
                startTimerOnce = false;
                // Resetting the counter without moving referenceTimeStamp makes each later step
                // take another full interval.
                EtempCounter = 0;
                incrementEnenrgy();
                energyStates = EnergyTimerStates.E_Start;

                break;

            case EnergyTimerStates.E_StartTimer:


                energyTimerStartstate();


                break;
        }
    }

    private int increaseEnergyTime()
    {
        int increaseEnergyTimer = energyIncrementTimeInterval + referenceTimeStamp1;
        return increaseEnergyTimer;
    }

    private void OnEnable()
    {
        // The handler is removed in OnDisable so the static event stops calling a disabled object.
        InterruptHandler.OnApplicationPauseEvent += CbOnApplicationPause;
    }

    private void OnDisable()
    {
        InterruptHandler.OnApplicationPauseEvent -= CbOnApplicationPause;
    }



    public bool startTimerOnce;

    /// <summary>
    /// Resets the local counter and returns to E_Start. It then sets timer objects 0 and 1 under
    /// the same path to one interval in TimerManager.
    /// </summary>
    public void energyTimerStartstate()
    {
        EtempCounter = 0;
        energyStates = EnergyTimerStates.E_Start;

        string timerpath = "E_TIMER";
        int time = energyIncrementTimeInterval;

        if (time > 0)
        {
            TimerManager.Instance.setTimerObj(0, timerpath, time);
            TimerManager.Instance.setTimerObj(1, timerpath, time);

            EnergyManager.Instance.decrementedEnergy = false;
        }
    }






    public bool IsEnoughEnergy(int enegyAmount_)
    {
        if (getCurrentEnergy() >= enegyAmount_)
            return true;
        return false;
    }


}
