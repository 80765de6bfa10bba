/*
 * Tracks one mission's outcome. Kills arrive through GotKilled, enemy arrivals through
 * ReachedTheDestination, and a per-frame countdown runs in Update. Each of these paths can set the
 * shared game-over and success flags and raise OnGameOverEvent. Kill and headshot results also
 * feed persistent achievement counters, stored through SavedData and reported to
 * AchievementHandler. The countdown only runs once the mission detail screen's play button event
 * sets isStartTimer, and that handler also logs a pre-game analytics event. MissionOver copies the
 * per-mission counts into the public totals, resets them and broadcasts success or failure through
 * the static OnMissionEvent delegate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
 * Easy to access component to keep track of mission
 * It listens to the events that may take place during mission
 */

public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// Sets which item, if any, the hero must or must not hold when the last required enemy dies.
    /// GotKilled checks it against the HolderInstance passed with that kill.
    /// </summary>
    [Header("Holder")]
    [SerializeField] private Holders holder;
    /// <summary>
    /// Set in the inspector but not read by any code here.
    /// </summary>
    [Header("Victim Should Be Alive")]
    [SerializeField] private bool victimShouldBeAlive;

    /// <summary>
    /// When set, victim deaths add to the persisted killed-hostage count, and MissionOver counts
    /// living victims as saved hostages.
    /// </summary>
    [Header("Hostage Mission")]
    [SerializeField] private bool _HostageMission;


    /// <summary>
    /// When set, success also needs every required enemy to have died by headshot, meaning
    /// mHeadShotsCounter must equal enemyCrowd.Count.
    /// </summary>
    [Header("Headshot compulsion")]
    [SerializeField] private bool _HeadShot;

    /// <summary>
    /// Grows by Time.deltaTime every frame from the first Update, whether or not the countdown is
    /// running.
    /// </summary>
    [Header("Mission Duration")]
    [SerializeField] public float durationOfMissionPlay;

    /// <summary>
    /// Countdown length in whole seconds. Any negative value turns the countdown off, and it is set
    /// back to -1 once the time runs out or MissionOver runs.
    /// </summary>
    [SerializeField]
    private int _Time = -1;

    /// <summary>
    /// Exposed read-only through NumberOfBullets. Nothing in this class changes it.
    /// </summary>
    [SerializeField]
    private int _NumberOfBullets = -1;

    [SerializeField]
    private bool _Gun = true;

    /// <summary>
    /// Holders are defines the properties of holders
    /// </summary>
    [System.Serializable]
    public class Holders
    {
        /// <summary>
        /// Compared with HolderCondition only when the required enemy count is reached.
        /// </summary>
        [SerializeField]
        public HodlerCondition hodlerCondition;
        [SerializeField]
        public HolderType holderType;
    }

    public delegate void GameOverDelegate();

    public delegate void MissionEventDelegate(MissionEvent event_, GameObject go);

    public delegate void MissionTimerDelegate(string time_);

    /// <summary>
    /// None, or any value not listed, falls to the default branch in GotKilled, which counts as
    /// success.
    /// </summary>
    public enum HodlerCondition
    {
        None = 0,
        ShouldHaveObjectInHand = 1,
        ShouldNotHaveObjectInHand = 2,
    }

    public enum HolderType
    {
        None = 0,
        Briefcase = 1,
        Knife = 2,
        Mobile = 3,
        Coconut = 4,
        Gun = 5,
        Newspaper = 6,
    }

    /// <summary>
    /// WeaponType raises the KilledBy values, and MissionOver raises MissionSuccess and
    /// MissionFail. The other values are only declared here.
    /// </summary>
    public enum MissionEvent
    {
        MissionSuccess = 0,
        MissionFail = 1,
        GunSpotted = 2,
        KnifeSpotted = 3,
        BulletFired = 4,
        SomeoneGotKilled = 5,
        ObjectTaken = 6,
        MeleeFailed = 7,
        KilledByGun = 8,
        KilledByMelee = 9,
        KilledByThrowable = 10,
    }

    #region public variables
    [HideInInspector] public List<GameObject> victimCrowd = new List<GameObject>();
    /// <summary>
    /// Its Count is the number of required enemy kills that triggers the win check in GotKilled.
    /// </summary>
    [HideInInspector] public List<GameObject> enemyCrowd = new List<GameObject>();
    [HideInInspector] public List<GameObject> normalCrowd = new List<GameObject>();
    [HideInInspector] public List<GameObject> helperCrowd = new List<GameObject>();
    [HideInInspector] public List<GameObject> defenceCrowd = new List<GameObject>();

    /// <summary>
    /// Static, so every MissionManager instance and any listener share the same subscriber list.
    /// </summary>
    public static MissionEventDelegate OnMissionEvent;
    #endregion public variables

    /// <summary>
    /// Objects already reported dead. A second report for the same object is ignored, so counts
    /// cannot be raised twice. MissionOver clears the list.
    /// </summary>
    private List<GameObject> gosGotKilled = new List<GameObject>();

    /// <summary>
    /// Set only by the play button handler, so the countdown in Update stays idle until the player
    /// starts the mission.
    /// </summary>
    private bool isStartTimer;

    /// <summary>
    /// Counts deaths of enemies not marked EnemyOptional during this mission. MissionOver copies it
    /// to mNumberOfEnemieKilled and resets it to zero.
    /// </summary>
    private int mNumberOfEnemiesTobeKilled;
    private int mNumberOfHostagesKilled;
    private int mNumberOfHostagesSaved;
    private int mNumberOfEnemieKilledByHero;
    private int mNumberOfHeadShotsWithoutPrecision;
    /// <summary>
    /// Headshots on non-optional enemies only, so it can reach enemyCrowd.Count exactly when every
    /// required enemy died by headshot.
    /// </summary>
    private int mHeadShotsCounter;

    /// <summary>
    /// Holds the persisted lifetime total after each enemy kill (see EnemyKilledAchievement).
    /// MissionOver later replaces it with this mission's required-kill count.
    /// </summary>
    private int mNumberOfEnemieKilled;
    private int mNumberOfHeadShots;

    public int NumberOfBullets
    {
        get { return _NumberOfBullets; }
    }

    public bool Gun
    {
        get { return _Gun; }
    }

    public int NumberOfEnemiesKilled
    {
        get { return mNumberOfEnemieKilled; }
        set { mNumberOfEnemieKilled = value; }
    }

    public int NumberOfHeadShots
    {
        get { return mNumberOfHeadShots; }
        set { mNumberOfHeadShots = value; }
    }

    MeleeSceneDataManager mMeleeSceneData;
    /// <summary>
    /// Looks the manager up in the scene on first access and caches it. If none exists, the lookup
    /// repeats on each access.
    /// </summary>
    public MeleeSceneDataManager MeleeSceneData
    {
        get
        {
            if (mMeleeSceneData == null)
            {
                mMeleeSceneData = GameObject.FindObjectOfType<MeleeSceneDataManager>();
            }

            return mMeleeSceneData;
        }
    }

    bool mMissionSuccess;
    bool mGameOver;
    bool mMaxBulletCount;

    public bool MissionSuccess
    {
        get { return mMissionSuccess; }
        set { mMissionSuccess = value; }
    }

    public bool GameOver
    {
        get { return mGameOver; }
        set { mGameOver = value; }
    }

    public bool MaxBulletCount
    {
        get { return mMaxBulletCount; }
        set { mMaxBulletCount = value; }
    }

    private float mTimer;

    InGameHudManager mInGameHudManager;
    /// <summary>
    /// Cached lazy lookup, the same as MeleeSceneData. GotKilled reads its PrecisonFlag to decide
    /// whether a headshot counts toward the headshot achievement.
    /// </summary>
    public InGameHudManager InGameHudManagerInstance
    {
        get
        {
            if (mInGameHudManager == null)
            {
                mInGameHudManager = GameObject.FindObjectOfType<InGameHudManager>();
            }

            return mInGameHudManager;
        }
    }

    public static MissionTimerDelegate OnMissionManagerTimerEvent;

    public static GameOverDelegate OnGameOverEvent;
    #region Registration
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static delegates from holding a
    /// disabled instance.
    /// </summary>
    private void OnEnable()
    {
        OnMissionEvent += cbMissionEventReceiver;
        UiMissionDetail.OnPlayButtonClickedEvent += OnPlayButtonEventReceiver;
    }

    private void OnDisable()
    {
        OnMissionEvent -= cbMissionEventReceiver;
        UiMissionDetail.OnPlayButtonClickedEvent -= OnPlayButtonEventReceiver;
    }
    #endregion Registration

    private void Awake()
    {

            // Method intentionally left empty.
    }

    private int missionNo;
    private string sMissionType;
    private string currentSubRole;
    private List<int> tempLevelList = new List<int>();
    // Use this for initialization
    void Start()
    {
        try
        {
          
        }
        catch (System.Exception e)
        {
            Debug.Log("Start error:" + e.ToString());
        }

        // Caches the mission number, mission type name and character name. The play button handler
        // and its analytics event use them, and currentSubRole is only set here.
        if (ChapterDBManager.Instance != null)
        {
            missionNo = ChapterDBManager.Instance.currentMission;
            sMissionType = ChapterDBManager.Instance.getActualMissionTypeName(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);
            currentSubRole = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);

        }

    }

    // Update is called once per frame
    void Update()
    {
        durationOfMissionPlay += Time.deltaTime;

        // Runs only with a non-negative duration, no success yet and the play button pressed.
        if (_Time >= 0 && !MissionSuccess && isStartTimer)
        {
            mTimer += Time.deltaTime;

            // Remaining seconds. For example, with _Time 90 and mTimer 25.3, the remaining time is
            // 64.7, which formats below as "01:04".
            float timer = _Time - mTimer;

            System.TimeSpan t = System.TimeSpan.FromSeconds(timer);
            string value = string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);

            if (OnMissionManagerTimerEvent != null)
            {
                OnMissionManagerTimerEvent(value);
            }

            // When time runs out, the game ends as a loss unless success was already set. Setting
            // _Time to -1 stops this block from firing again on later frames.
            if (mTimer >= _Time)
            {
                mTimer = 0;
                _Time = -1;
                GameOver = true;
                OnGameOverEvent();
                MissionOver();
            }
        }
    }

    /// <summary>
    /// Subscribed to OnMissionEvent in OnEnable, so the delegate has at least this subscriber while
    /// the component is enabled. The body does nothing.
    /// </summary>
    public void cbMissionEventReceiver(MissionEvent event_, GameObject go_)
    {

    }

    /// <summary>
    /// Refreshes the mission info and starts the countdown. It then reads one upgrade level per
    /// upgrade slot for the current role and sub-role, and logs them with the mission details as an
    /// analytics event.
    /// </summary>
    void OnPlayButtonEventReceiver()
    {
        if (ChapterDBManager.Instance == null) return;

        missionNo = ChapterDBManager.Instance.currentMission;
        sMissionType = ChapterDBManager.Instance.getActualMissionTypeName(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);

        isStartTimer = true;

        int upgrades = CharUpgradeManager.Instance.getNoOfUpgrades(0, 0);
        Debug.Log("upgrades-------" + upgrades);

        // The event below reads list positions 0 through 5 as Gun, Bracelet, Melee, Range, Scope
        // and Bullets, in the order getItemUpgradeLevel returns them.
        for (int i = 0; i < upgrades; i++)
        {
            int currentlevel = CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole, i);
            tempLevelList.Add(currentlevel);
        }

        CommonAnalyticAdapter.Instance.LogEventWithParams("PG SC Pre Game", new Dictionary<string, object>()
        {
          { "MissionType_ChapterName",sMissionType+"_"+MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter)},
          { "Mission_No",missionNo},
          { "Character_Level",currentSubRole},
          { "Gun",tempLevelList[0]},
          { "Bracelet",tempLevelList[1]},
          { "Melee",tempLevelList[2]},
          { "Range",tempLevelList[3]},
          { "Scope",tempLevelList[4]},
          { "Bullets",tempLevelList[5]}
        });
    }

    /// <summary>
    /// Judges each death by the dead object's AIConfig role. Deaths are ignored once the game is
    /// over. The final required enemy kill decides win or loss, while killing any victim, helper,
    /// defender or non-optional normal character fails the mission.
    /// </summary>
    public void GotKilled(GameObject go_, HolderInstance holder_, bool byHero_, bool headShot_, HeroScript.WeaponType weaponType_)
    {
        if (mGameOver) return;

        // Runs before the duplicate check, so a repeated report for the same object still raises a
        // KilledBy event.
        WeaponType(weaponType_);

        if (!gosGotKilled.Contains(go_))
        {
            gosGotKilled.Add(go_);
        }
        else
        {
            return;
        }

        CrowdAI.Role role = go_.GetComponent<AIConfig>().Role;

        switch (role)
        {
            case CrowdAI.Role.Enemy:
                if (!go_.GetComponent<AIConfig>().EnemyOptional)
                {
                    mNumberOfEnemiesTobeKilled++;
                }

                // Runs for optional enemies too, so the lifetime enemy total counts every enemy
                // death.
                EnemyKilledAchievement();

                if (byHero_)
                {
                    mNumberOfEnemieKilledByHero++;

                    BadGuysShotAchievement();
                }

                if (headShot_)
                {
                    if (!go_.GetComponent<AIConfig>().EnemyOptional)
                    {
                        mHeadShotsCounter++;
                    }

                    // The headshot achievement counts only headshots made while the HUD precision
                    // flag is off.
                    if (!InGameHudManagerInstance.PrecisonFlag)
                    {
                        mNumberOfHeadShotsWithoutPrecision++;
                        HeadShotAchievement();
                    }
                }

                // Example: with 3 enemies in enemyCrowd, the third non-optional enemy death
                // reaches this check. Optional enemies never add to the count.
                if (mNumberOfEnemiesTobeKilled == enemyCrowd.Count)
                {
                    switch (holder.hodlerCondition)
                    {
                        case HodlerCondition.ShouldHaveObjectInHand:
                            // A null holder means the hero holds nothing, which fails this
                            // condition.
                            if (holder_ != null)
                            {
                                HolderType h = holder_.HolderType;
                                if (holder.holderType == h)
                                {
                                    if (_HeadShot)
                                    {
                                        if (mHeadShotsCounter == enemyCrowd.Count)
                                        {
                                            mGameOver = true;
                                            mMissionSuccess = true;
                                            OnGameOverEvent();
                                        }
                                        else
                                        {
                                            mGameOver = true;
                                            mMissionSuccess = false;
                                            OnGameOverEvent();
                                        }
                                    }
                                    else
                                    {
                                        mGameOver = true;
                                        mMissionSuccess = true;
                                        OnGameOverEvent();
                                    }
                                }
                                else
                                {
                                    mGameOver = true;
                                    mMissionSuccess = false;
                                    OnGameOverEvent();
                                }
                            }
                            else
                            {
                                mGameOver = true;
                                mMissionSuccess = false;
                                OnGameOverEvent();
                            }
                            break;

                        case HodlerCondition.ShouldNotHaveObjectInHand:
                            // Success here needs an empty hand. Any held item, whatever its type,
                            // fails the mission.
                            if (holder_ == null)
                            {
                                if (_HeadShot)
                                {
                                    if (mHeadShotsCounter == enemyCrowd.Count)
                                    {

                                        mGameOver = true;
                                        mMissionSuccess = true;
                                        OnGameOverEvent();
                                    }
                                    else
                                    {
                                        mGameOver = true;
                                        mMissionSuccess = false;
                                        OnGameOverEvent();

                                    }
                                }
                                else
                                {
                                    mGameOver = true;
                                    mMissionSuccess = true;
                                    OnGameOverEvent();
                                }
                            }
                            else
                            {
                                mGameOver = true;
                                mMissionSuccess = false;
                                OnGameOverEvent();
                            }
                            break;
                        // With no holder condition, reaching the required kill count is enough for
                        // success.
                        default:
                            mGameOver = true;
                            mMissionSuccess = true;
                            OnGameOverEvent();
                            break;
                    }
                }

                break;
            case CrowdAI.Role.Victim:
                // Any victim death fails the mission. Only hostage missions also add to the
                // persisted killed-hostage total.
                if (_HostageMission)
                {
                    mNumberOfHostagesKilled++;

                    KilledHostagesAchievement();
                }

                mGameOver = true;
                mMissionSuccess = false;
                OnGameOverEvent();
                break;
            case CrowdAI.Role.Normal:
                if (!go_.GetComponent<AIConfig>().NormalOptional)
                {
                    mGameOver = true;
                    mMissionSuccess = false;
                    OnGameOverEvent();
                }
                break;
            case CrowdAI.Role.Helper:
                mGameOver = true;
                mMissionSuccess = false;
                OnGameOverEvent();
                break;
            case CrowdAI.Role.Defence:
                mGameOver = true;
                mMissionSuccess = false;
                OnGameOverEvent();
                break;
        }

        // Marks the character killed at game over, whether the mission was won or lost.
        if (GameOver)
        {
            go_.GetComponentInChildren<Human>().IsFinal = true;
        }
    }

    /// <summary>
    /// A non-optional enemy reaching its destination ends the game and runs MissionOver. The
    /// success flag keeps whatever value it already had. Other roles are ignored.
    /// </summary>
    public void ReachedTheDestination(GameObject go_)
    {
        CrowdAI.Role role = go_.GetComponent<AIConfig>().Role;

        switch (role)
        {
            case CrowdAI.Role.Enemy:
                if (!go_.GetComponent<AIConfig>().EnemyOptional)
                {
                    GameOver = true;
                    OnGameOverEvent();
                    MissionOver();
                }

                break;
        }
    }

    /// <summary>
    /// Broadcasts how the kill was made, with this object's parent as the event object. Weapon
    /// types not listed raise no event.
    /// </summary>
    public void WeaponType(HeroScript.WeaponType weaponType_)
    {
        switch (weaponType_)
        {
            case HeroScript.WeaponType.Gun:
                OnMissionEvent(MissionEvent.KilledByGun, transform.parent.gameObject);
                break;
            case HeroScript.WeaponType.Throwable:
                OnMissionEvent(MissionEvent.KilledByThrowable, transform.parent.gameObject);
                break;
            case HeroScript.WeaponType.Melee:
                OnMissionEvent(MissionEvent.KilledByMelee, transform.parent.gameObject);
                break;
        }
    }

    /// <summary>
    /// Ends the mission and stops the countdown. It counts saved hostages, moves this mission's
    /// required kills and headshots into the public totals, then resets the per-mission state so a
    /// later mission starts from zero.
    /// </summary>
    public void MissionOver()
    {
        _Time = -1;

        if (_HostageMission)
        {
            foreach (GameObject go in victimCrowd)
            {
                // A hostage counts as saved only if it still has the Victim role and its CrowdAI
                // is not dead.
                if (go.GetComponent<AIConfig>().Role == CrowdAI.Role.Victim && !go.GetComponentInChildren<CrowdAI>().IsDead)
                {
                    mNumberOfHostagesSaved++;

                    SavedHostagesAchievement();
                }
            }
        }

        mNumberOfEnemieKilled = mNumberOfEnemiesTobeKilled;
        mNumberOfHeadShots = mHeadShotsCounter;
        mNumberOfEnemiesTobeKilled = 0;
        mHeadShotsCounter = 0;
        gosGotKilled.Clear();

        if (OnMissionEvent != null)
        {
            if (mMissionSuccess)
            {
                OnMissionEvent(MissionEvent.MissionSuccess, null);
            }
            else
            {
                OnMissionEvent(MissionEvent.MissionFail, null);
            }
        }
    }

    /// <summary>
    /// Reads the stored lifetime total, adds one, stores it back and reports the new total. The
    /// next three helpers use the same pattern with their own keys.
    /// </summary>
    private void SavedHostagesAchievement()
    {
        mNumberOfHostagesSaved = SavedData.GetData(SavedData.INT_PREF.PREF_SAVED_HOSTAGES);
        mNumberOfHostagesSaved++;
        SavedData.StoreData(SavedData.INT_PREF.PREF_SAVED_HOSTAGES, mNumberOfHostagesSaved);
        AchievementHandler.Instance.SavedHostages(mNumberOfHostagesSaved);
    }

    private void KilledHostagesAchievement()
    {
        mNumberOfHostagesKilled = SavedData.GetData(SavedData.INT_PREF.PREF_KILLED_HOSTAGES);
        mNumberOfHostagesKilled++;
        SavedData.StoreData(SavedData.INT_PREF.PREF_KILLED_HOSTAGES, mNumberOfHostagesKilled);
        AchievementHandler.Instance.KilledHostages(mNumberOfHostagesKilled);
    }

    private void EnemyKilledAchievement()
    {
        mNumberOfEnemieKilled = SavedData.GetData(SavedData.INT_PREF.PREF_KILLED_ENEMYTOTAL);
        mNumberOfEnemieKilled++;
        SavedData.StoreData(SavedData.INT_PREF.PREF_KILLED_ENEMYTOTAL, mNumberOfEnemieKilled);
        // Only the achievement report is wrapped, so the stored total is already saved even if the
        // report throws.
        try
        {
            AchievementHandler.Instance.TotalShotPeople(mNumberOfEnemieKilled);
        }
        catch (System.Exception e)
        {
            Debug.Log("EnemyKilledAchievement error:"+e.ToString());
        }
    }

    /// <summary>
    /// Roles 0, 1 and 2 each have their own persisted headshot key. For any other role nothing is
    /// recorded.
    /// </summary>
    private void HeadShotAchievement()
    {
        if (CharDBManager.Instance.currentRole == 1)
        {
            mNumberOfHeadShotsWithoutPrecision = SavedData.GetData(SavedData.INT_PREF.PREF_HEADSHOT_COP);
            mNumberOfHeadShotsWithoutPrecision++;
            SavedData.StoreData(SavedData.INT_PREF.PREF_HEADSHOT_COP, mNumberOfHeadShotsWithoutPrecision);
            AchievementHandler.Instance.NumberOfHeadShotsUnlock(mNumberOfHeadShotsWithoutPrecision);
        }
        else if (CharDBManager.Instance.currentRole == 2)
        {
            mNumberOfHeadShotsWithoutPrecision = SavedData.GetData(SavedData.INT_PREF.PREF_HEADSHOT_ROUGUE);
            mNumberOfHeadShotsWithoutPrecision++;
            SavedData.StoreData(SavedData.INT_PREF.PREF_HEADSHOT_ROUGUE, mNumberOfHeadShotsWithoutPrecision);
            AchievementHandler.Instance.NumberOfHeadShotsUnlock(mNumberOfHeadShotsWithoutPrecision);
        }
        else if (CharDBManager.Instance.currentRole == 0)
        {
            mNumberOfHeadShotsWithoutPrecision = SavedData.GetData(SavedData.INT_PREF.PREF_HEADSHOT_AGENT);
            mNumberOfHeadShotsWithoutPrecision++;
            SavedData.StoreData(SavedData.INT_PREF.PREF_HEADSHOT_AGENT, mNumberOfHeadShotsWithoutPrecision);
            AchievementHandler.Instance.NumberOfHeadShotsUnlock(mNumberOfHeadShotsWithoutPrecision);
        }
    }

    /// <summary>
    /// Same per-role split as HeadShotAchievement, using the kill-by-hero keys.
    /// </summary>
    private void BadGuysShotAchievement()
    {
        if (CharDBManager.Instance.currentRole == 1)
        {
            mNumberOfEnemieKilledByHero = SavedData.GetData(SavedData.INT_PREF.PREF_KILLEDBY_COP);
            mNumberOfEnemieKilledByHero++;
            SavedData.StoreData(SavedData.INT_PREF.PREF_KILLEDBY_COP, mNumberOfEnemieKilledByHero);
            AchievementHandler.Instance.NumberOfPeopleKilled(mNumberOfEnemieKilledByHero);
        }
        else if (CharDBManager.Instance.currentRole == 2)
        {
            mNumberOfEnemieKilledByHero = SavedData.GetData(SavedData.INT_PREF.PREF_KILLEDBY_ROUGUE);
            mNumberOfEnemieKilledByHero++;
            SavedData.StoreData(SavedData.INT_PREF.PREF_KILLEDBY_ROUGUE, mNumberOfEnemieKilledByHero);
            AchievementHandler.Instance.NumberOfPeopleKilled(mNumberOfEnemieKilledByHero);
        }
        else if (CharDBManager.Instance.currentRole == 0)
        {
            mNumberOfEnemieKilledByHero = SavedData.GetData(SavedData.INT_PREF.PREF_KILLEDBY_AGENT);
            mNumberOfEnemieKilledByHero++;
            SavedData.StoreData(SavedData.INT_PREF.PREF_KILLEDBY_AGENT, mNumberOfEnemieKilledByHero);
            AchievementHandler.Instance.NumberOfPeopleKilled(mNumberOfEnemieKilledByHero);
        }
    }

    private void GoogleAnalyticsEvents()
    {
    }

}
