/*
 * Runs one timed round of a target-shooting mode. LoadLevel copies a level's settings into the
 * timer and counters. StartGame starts a once-per-second spawn loop and lets Update count down,
 * while OnKill scores each reported kill and ends the round on a win or on an innocent kill.
 * Cut-outs come from a pool built by SpwanCutOut(int), wait at mResetPos while idle, and lock the
 * locations they occupy until OnCutOutAnimCompleted frees them. The timer and shot-counter setters
 * push their values to TargetPracticeUI, so writing them refreshes the HUD.
 */
using DG.Tweening;
using Torlara;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace TargetPractice{
    public class GameManager : MonoBehaviour {
        /// <summary>
        /// Cached by the Instance getter after the first scene lookup.
        /// </summary>
        static GameManager sInstance;
        
        /// <summary>
        /// Finds the GameManager in the scene on first access and reuses it afterwards; it returns
        /// null while no instance exists.
        /// </summary>
        public static GameManager Instance {
            get
            {
                if (sInstance == null)
                {
                    sInstance = FindObjectOfType<GameManager>();
                }
                return sInstance;
            }
        }

        public enum CutOutType{
            EnemyMumbai,
            EnemyDesert,
            EnemyKnife,
            Cop,
            InnocentMale01,
            InnocentMale02,
            InnocentFeMale01,
            InnocentFeMale02
        }
        public enum MoveMentType{
            Static,
            Disappear,
            Movable,
            MovableWithDisappear
        }
        /// <summary>
        /// HandleCrossHair matches hit colliders against these exact GameObject names; a renamed
        /// collider no longer changes the crosshair color.
        /// </summary>
        public static string BODY_COLLIDER_NAME = "Body_Collider";
        public static string HEAD_COLLIDER_NAME = "Head_Collider";

        [SerializeField] LocationManager _LocationManager;
        [SerializeField] LevelData _LevelData;
        [SerializeField] TargetPracticeUI _TargetPracticeUiRef;
        [SerializeField] GameObject _CutOutPrefab;
        [SerializeField] GameObject _LaneParent;

        LevelDataContainer mCurrLevelDataContainer;
        List<TargetCutout> mTargetCutoutListRef = new List<TargetCutout>();
        /// <summary>
        /// Parking spot for idle cut-outs: new ones are instantiated here, and
        /// OnCutOutAnimCompleted moves finished ones back here.
        /// </summary>
        Vector3 mResetPos = new Vector3 (1000,1000,1000);
        /// <summary>
        /// Taken from the lane parent's rotation each time the pool is filled.
        /// </summary>
        Quaternion mCutOutFinalRotation;


        List<CutOutType> mEnemyCutOutType = new List<CutOutType>(){
            CutOutType.EnemyDesert,
            CutOutType.EnemyKnife,
            CutOutType.EnemyMumbai
        };

        /// <summary>
        /// Killing any of these types, the Cop included, loses the round in OnKill, and aiming at
        /// one keeps the crosshair at its normal color.
        /// </summary>
        List<CutOutType> mInnocentCutOutType = new List<CutOutType>(){
            CutOutType.Cop,
            CutOutType.InnocentFeMale01,
            CutOutType.InnocentFeMale02,
            CutOutType.InnocentMale01,
            CutOutType.InnocentMale02
        };

        /// <summary>
        /// The innocent types that get the female hit sound in PlayCutOutDeathSound.
        /// </summary>
        List<CutOutType> mInnocentFemaleCutOutTypeList = new List<CutOutType>(){
            CutOutType.InnocentFeMale01,
            CutOutType.InnocentFeMale02
        };

        /// <summary>
        /// When set in the Inspector, Awake takes the level number from LevelData.CheatLevelNo.
        /// </summary>
        [SerializeField] bool _DirectPlay;
        int mCurrentLevelNumber;

        #region Game State Var
        int mCurrentWinStreak;
        int mCurrentPoints;
        float mCurrentTimer;
        int mCurrentHeadShotCounter;
        int mCurrentBodyShotCounter;
        int mCurrentBonusShotCounter;
        bool mIslevelStarted;
        bool mIsGameOver;
        int mTotalPoints;
        bool mIsGamePaused;
        int mLoseCount;
        /// <summary>
        /// Makes Update start the countdown beep at most once per loaded level; LoadLevel clears
        /// it.
        /// </summary>
        bool mIsTimerAudioPlayed;
        float mTimerAudioLength;
        /// <summary>
        /// Handle to the playing beep, so HandleGameOver can stop it and HandleTimerAudio can pause
        /// or resume it; null until the beep starts.
        /// </summary>
        AudioSource mTimerAudioSource;

        /// <summary>
        /// Makes StartGame put the hero into its mission start state only on the first round this
        /// instance starts.
        /// </summary>
        bool mIsHeroInit;
        public LocationManager LocationManagerRef {
            get {
                return _LocationManager;
            }
            set {
                _LocationManager = value;
            }
        }
        public LevelData LevelDataRef {
            get {
                return _LevelData;
            }
            set {
                _LevelData = value;
            }
        }
        public TargetPracticeUI TargetPracticeUiRef {
            get {
                return _TargetPracticeUiRef;
            }
            set {
                _TargetPracticeUiRef = value;
            }
        }
        public List<TargetCutout> TargetCutoutListRef {
            get {
                return mTargetCutoutListRef;
            }
            set {
                mTargetCutoutListRef = value;
            }
        }
        public Vector3 ResetPos {
            get {
                return mResetPos;
            }
            set {
                mResetPos = value;
            }
        }
        public LevelDataContainer CurrLevelDataContainer {
            get {
                return mCurrLevelDataContainer;
            }
            set {
                mCurrLevelDataContainer = value;
            }
        }
        public Quaternion CutOutFinalRotation {
            get {
                return mCutOutFinalRotation;
            }
            set {
                mCutOutFinalRotation = value;
            }
        }
        public bool DirectPlay {
            get {
                return _DirectPlay;
            }
            set {
                _DirectPlay = value;
            }
        }
        public int CurrentLevelNumber {
            get {
                return mCurrentLevelNumber;
            }
            set {
                mCurrentLevelNumber = value;
            }
        }
        public int CurrentWinStreak {
            get {
                return mCurrentWinStreak;
            }
            set {
                mCurrentWinStreak = value;
            }
        }
        public int CurrentPoints {
            get {
                return mCurrentPoints;
            }
            set {
                mCurrentPoints = value;
            }
        }
        /// <summary>
        /// Every write also refreshes the HUD timer, so the per-frame decrement in Update redraws
        /// it every frame.
        /// </summary>
        public float CurrentTimer {
            get {
                return mCurrentTimer;
            }
            set {
                mCurrentTimer = value;
                TargetPracticeUiRef.UpdateTimerText(mCurrentTimer);
            }
        }
        public int CurrentHeadShotCounter {
            get {
                return mCurrentHeadShotCounter;
            }
            set {
                mCurrentHeadShotCounter = value;
                TargetPracticeUiRef.UpdateHeadShotText(mCurrentHeadShotCounter);
            }
        }
        public int CurrentBodyShotCounter {
            get {
                return mCurrentBodyShotCounter;
            }
            set {
                mCurrentBodyShotCounter = value;
                TargetPracticeUiRef.UpdateBodyShotText(mCurrentBodyShotCounter);
            }
        }
        /// <summary>
        /// Unlike the head and body counters, this setter does not update the UI.
        /// </summary>
        public int CurrentBonusShotCounter {
            get {
                return mCurrentBonusShotCounter;
            }
            set {
                mCurrentBonusShotCounter = value;
            }
        }
        public bool IslevelStarted {
            get {
                return mIslevelStarted;
            }
            set {
                mIslevelStarted = value;
            }
        }
        public bool IsGameOver {
            get {
                return mIsGameOver;
            }
            set {
                mIsGameOver = value;
            }
        }
        public int TotalPoints {
            get {
                return mTotalPoints;
            }
            set {
                mTotalPoints = value;
            }
        }
        public bool IsGamePaused {
            get {
                return mIsGamePaused;
            }
            set {
                mIsGamePaused = value;
            }
        }
        public int LoseCount {
            get {
                return mLoseCount;
            }
            set {
                mLoseCount = value;
            }
        }
        #endregion

        #region Monobehaviour Callbacks
        /// <summary>
        /// Location points are set up here, before Start, so they are ready when spawning begins.
        /// </summary>
        void Awake() {
            LocationManagerRef.InitPoint();
            if (DirectPlay) {
                Instance.CurrentLevelNumber = LevelDataRef.CheatLevelNo;
            }
        }

        void Start() {
            // Caches the beep clip length; Update starts the beep once the remaining time drops
            // below it.
            mTimerAudioLength = SoundManager.Instance.GetSfxAudioClip (SoundManager.SFX.TARGET_TIME_BEEP).length;    
        }
        
        /// <summary>
        /// The countdown and crosshair run only while a level is started and not over.
        /// </summary>
        void Update () {
            if (IslevelStarted && !IsGameOver) {
                CurrentTimer -= Time.deltaTime;
                HandleCrossHair();
                // Example: with a 3 s clip, the beep starts on the first frame the timer falls
                // below 3, so it ends at about zero.
                if (!mIsTimerAudioPlayed && mTimerAudioLength > CurrentTimer) {
                    mIsTimerAudioPlayed = true;
                    mTimerAudioSource = SoundManager.Instance.PlaySFXSoundReturnVal (SoundManager.SFX.TARGET_TIME_BEEP, false, 1);
                }

                // Running out of time counts as a loss: every cut-out is reset first, then
                // HandleGameOver(false) stops spawning and shows the result.
                if (CurrentTimer < 0) {
                    ResetAllCutOut();
                    HandleGameOver(false);
                }
            }
        }

    	#endregion

        #region Spawning
        /// <summary>
        /// Fills the pool: each instance is created at mResetPos and added to the list that
        /// GetCutOutfromPool and the activity count search.
        /// </summary>
        public void SpwanCutOut (int number_) {
            mCutOutFinalRotation = _LaneParent.transform.rotation;
            for(int i=0;i<number_;i++){
                GameObject temp = Instantiate (_CutOutPrefab, mResetPos, Quaternion.identity) as GameObject;
                mTargetCutoutListRef.Add (temp.GetComponent<TargetCutout>());
            } 
        }

        /// <summary>
        /// Same as SpwanCutOut(int) but run as a coroutine: all instances are created in the first
        /// step, and it finishes one frame later.
        /// </summary>
        public IEnumerator SpwanCutOutCoroutine (int number_) {
            mCutOutFinalRotation = _LaneParent.transform.rotation;
            for(int i=0;i<number_;i++){
                GameObject temp = Instantiate (_CutOutPrefab, mResetPos, Quaternion.identity) as GameObject;
                mTargetCutoutListRef.Add (temp.GetComponent<TargetCutout>());
            }
            yield return null; 
        }

        /// <summary>
        /// Spawn loop: one HandleSpawn per second, chaining a fresh coroutine each time; it runs
        /// until StopAllCoroutines in HandleGameOver.
        /// </summary>
        IEnumerator SpawnCoroutine () {
            HandleSpawn();
            yield return new WaitForSeconds (1f);
            StartCoroutine(SpawnCoroutine());
        }

        /// <summary>
        /// Tops the active cut-outs up toward PopulationDensity. Example: density 5, 2 active,
        /// limit 2: the gap of 3 is capped to 2, and Random.Range(1, 3) spawns 1 or 2. With a gap
        /// of exactly 1, it spawns one without a draw.
        /// </summary>
        void HandleSpawn () {
            if (GetCurrentActivatedCutOutNumber() < mCurrLevelDataContainer.PopulationDensity) {

                int number = mCurrLevelDataContainer.PopulationDensity - GetCurrentActivatedCutOutNumber();
                int numberToSpawn = 1;
                if (number > 1) {
                    if (number > CurrLevelDataContainer.PerTimeSpawnLimit) {
                        number = CurrLevelDataContainer.PerTimeSpawnLimit;
                    }
                    numberToSpawn = Random.Range (1, number + 1);
                }
                
                // Each spawn draws its own weighted movement and type; a spawn may still do
                // nothing if the pool or the free locations run out.
                for(int i=0;i<numberToSpawn;i++) {
                    SpwanCutOut (GetMoveMentType(), GetCutOutType());    
                }
            }
        }

        /// <summary>
        /// Takes an idle pooled cut-out, claims one or more locations for it by movement type, and
        /// spawns it only if the claim succeeded.
        /// </summary>
        void SpwanCutOut (
            MoveMentType movementType_,
            CutOutType cutOutType_
        ){  
            TargetCutout targetCutOutRef = GetCutOutfromPool();
            // With no idle cut-out left, the spawn is skipped silently.
            if (targetCutOutRef == null) {
                return;
            }

            LocationDataContainer locationDataContainer = null;
            LocationDataContainer[] locationDataContainerArray = null;
            bool isCutOutToBeSpwaned = true;
            switch (movementType_) {
                // Static and Disappear use a single free location. It is locked so no other
                // cut-out takes it until OnCutOutAnimCompleted releases it.
                case MoveMentType.Static: {
                    locationDataContainer = null;
                    locationDataContainer = LocationManagerRef.GetFreeLocation();
                        if (locationDataContainer != null) {
                            locationDataContainer.LocationLocked = true;
                            targetCutOutRef.CurrLocationConatainer.Clear();
                            targetCutOutRef.CurrLocationConatainer.Add (locationDataContainer);
                        }
                        else {
                            isCutOutToBeSpwaned = false;
                        }
                    break;
                }
                case MoveMentType.Disappear: {                    
                    locationDataContainer = null;
                    locationDataContainer = LocationManagerRef.GetFreeLocation();
                    if (locationDataContainer != null) {
                        locationDataContainer.LocationLocked = true;
                        targetCutOutRef.CurrLocationConatainer.Clear();
                        targetCutOutRef.CurrLocationConatainer.Add (locationDataContainer);
                    }
                    else {
                        isCutOutToBeSpwaned = false;
                    }
                    break;
                }
                // The two movable types claim every location in the returned array, locking all of
                // them for the cut-out's path.
                case MoveMentType.Movable: {
                    locationDataContainerArray = null;
                    locationDataContainerArray = LocationManagerRef.GetFreeLocationArray();
                    if (locationDataContainerArray != null) {
                        targetCutOutRef.CurrLocationConatainer.Clear();
                        for(int i=0;i<locationDataContainerArray.Length;i++) {
                            locationDataContainerArray[i].LocationLocked = true;
                            targetCutOutRef.CurrLocationConatainer.Add (locationDataContainerArray[i]);
                        }
                    }
                    else {
                        isCutOutToBeSpwaned = false;
                    }

                    break;
                }
                case MoveMentType.MovableWithDisappear: {
                    locationDataContainerArray = null;
                    locationDataContainerArray = LocationManagerRef.GetFreeLocationArray();
                    if (locationDataContainerArray != null) {
                        targetCutOutRef.CurrLocationConatainer.Clear();
                        for(int i=0;i<locationDataContainerArray.Length;i++) {
                            locationDataContainerArray[i].LocationLocked = true;
                            targetCutOutRef.CurrLocationConatainer.Add (locationDataContainerArray[i]);
                        }
                    }
                    else {
                        isCutOutToBeSpwaned = false;
                    }
                    break;
                }
            }
            
            // When no location was free, Spwan is not called, and the pooled cut-out keeps its
            // previous type and movement settings.
            if (isCutOutToBeSpwaned) {
                targetCutOutRef.CutOutTypeRef = cutOutType_;
                targetCutOutRef.MovementTypeRef = movementType_;
                targetCutOutRef.Spwan();
            }
        }

        /// <summary>
        /// Counterpart of the claim in SpwanCutOut: it unlocks each held location, empties the
        /// cut-out's list and parks it at mResetPos.
        /// </summary>
        public void OnCutOutAnimCompleted (TargetCutout targetCutOut_) {
            for(int i=0;i<targetCutOut_.CurrLocationConatainer.Count;i++) {
                targetCutOut_.CurrLocationConatainer[i].LocationLocked = false;
            }
            targetCutOut_.CurrLocationConatainer.Clear();
            targetCutOut_.transform.position = mResetPos;
        }
    
        /// <summary>
        /// Counts pool members whose IsActive is set; HandleSpawn calls it twice per tick.
        /// </summary>
        int GetCurrentActivatedCutOutNumber () {
            int counter = 0;
            for (int i=0;i<mTargetCutoutListRef.Count;i++) {
                if (mTargetCutoutListRef[i].IsActive) {
                    counter ++;
                }
            }
            return counter;
        }

        /// <summary>
        /// Picks the level's movement type using the Probability weights when more than one entry
        /// is configured; a single entry is returned without a draw.
        /// </summary>
        MoveMentType GetMoveMentType () {
            MoveMentType movementType = MoveMentType.Static;

            if (mCurrLevelDataContainer.MovementTypeArray.Length == 1) {
                movementType = mCurrLevelDataContainer.MovementTypeArray[0].MovementTypeRef;
            }
            else {
                movementType = mCurrLevelDataContainer.MovementTypeArray[GetIndexByProbalityArray (ConverFromMoveMentArray (mCurrLevelDataContainer.MovementTypeArray))].MovementTypeRef;
            }

            return movementType;
        }

        CutOutType GetCutOutType () {
            CutOutType cutOutType = CutOutType.EnemyKnife;
            if (mCurrLevelDataContainer.CutOutTypeArray.Length == 1) {
                cutOutType = mCurrLevelDataContainer.CutOutTypeArray[0].CutOutTypeRef;
            }
            else {
                cutOutType = mCurrLevelDataContainer.CutOutTypeArray[GetIndexByProbalityArray (ConverFromCutOutArray (mCurrLevelDataContainer.CutOutTypeArray))].CutOutTypeRef;
            }
            return cutOutType;
        }

        /// <summary>
        /// Weighted draw over integer weights. Example: weights [3, 1] sum to 4; a draw of 0, 1 or
        /// 2 falls below the running sum 3 and gives index 0, and a draw of 3 gives index 1. With a
        /// positive total, a zero weight is never picked; if no running sum exceeds the draw, the
        /// index stays 0.
        /// </summary>
        int GetIndexByProbalityArray (int[] probabiltyArray){
            int sum = 0;
            int index = 0;
            for( int i=0; i<probabiltyArray.Length; i++) {
                sum += probabiltyArray[i];
            }
            int randomNumber = Random.Range( 0, sum );

            sum = 0;
            for( int j=0; j<probabiltyArray.Length; j++) {
                sum += probabiltyArray[j];
                if( randomNumber < sum) {
                    index = j;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Copies the Probability weights in array order, so the drawn index maps back to the same
        /// MovementContainer.
        /// </summary>
        int[] ConverFromMoveMentArray (MovementContainer[] movementContainerArray_) {
            int[] temp = new int[movementContainerArray_.Length];
                for(int i=0;i<temp.Length;i++) {
                    temp[i] = movementContainerArray_[i].Probability;
                }
            return temp;
        }

        /// <summary>
        /// Copies the Probability weights in array order, so the drawn index maps back to the same
        /// CutOutContainer.
        /// </summary>
        int[] ConverFromCutOutArray (CutOutContainer[] cutOutContainerArray_) {
            int[] temp = new int[cutOutContainerArray_.Length];
                for(int i=0;i<temp.Length;i++) {
                    temp[i] = cutOutContainerArray_[i].Probability;
                }
            return temp;
        }

        /// <summary>
        /// Scans the whole list and returns the last idle cut-out found, or null when all are
        /// active.
        /// </summary>
        TargetCutout GetCutOutfromPool () {
            TargetCutout tempRef = null;
            for(int i=0;i<mTargetCutoutListRef.Count;i++) {
                if (!mTargetCutoutListRef[i].IsActive) {
                    tempRef = mTargetCutoutListRef[i];
                }
            }
            return tempRef;
        }
        
        /// <summary>
        /// Calls Reset on every pooled cut-out, active or not.
        /// </summary>
        public void ResetAllCutOut () {
            for(int i=0;i<mTargetCutoutListRef.Count;i++) {
                mTargetCutoutListRef[i].Reset();
            }
        }
        #endregion
        #region Level

        /// <summary>
        /// Needs LoadLevel first, because HandleSpawn reads the current level container; setting
        /// IslevelStarted lets Update run the countdown and crosshair.
        /// </summary>
        public void StartGame () {
            StartCoroutine (SpawnCoroutine());
            IslevelStarted = true;
            // Mission Start
            _TargetPracticeUiRef.EnableShootButton();
            if (!mIsHeroInit)
            {
                mIsHeroInit = true;
                TargetPracticeUiRef.HeroRef.StartMissionInitialState(UiMissionDetail.MissionDetailState.End);
            }
        }

        /// <summary>
        /// Re-arms a level: it clears the game-over flag and beep state, resets the counters
        /// through their UI-updating setters, and sets the timer to LevelTime. The win streak, lose
        /// count and total points carry over. levelNo_ indexes LevelDataContainerList directly,
        /// starting from 0.
        /// </summary>
        public void LoadLevel (int levelNo_) {
            IsGameOver = false;
            mIsTimerAudioPlayed = false;
            mTimerAudioSource = null;

            CurrLevelDataContainer = LevelDataRef.LevelDataContainerList[levelNo_];
            CurrentLevelNumber = levelNo_;
            CurrentTimer = CurrLevelDataContainer.LevelTime;
            CurrentBodyShotCounter = 0;
            CurrentHeadShotCounter = 0;
            CurrentPoints = 0;
            // Update UI
            _TargetPracticeUiRef.InitHud (CurrLevelDataContainer);
        }
        #endregion

        /// <summary>
        /// Ignored once the round is over. An innocent kill loses at once; an enemy kill scores,
        /// and the round is won as soon as IsGameWon holds.
        /// </summary>
        public void OnKill (bool headshot_, CutOutType cutOutType_) {
            if (IsGameOver) {
                return;
            }
            PlayCutOutDeathSound (cutOutType_);
            if (mInnocentCutOutType.Contains (cutOutType_)){
                // Colliders are turned off before the result, so no further hit can register on
                // any cut-out.
                TurnOffAllCutOutCollider();
                HandleGameOver (false);
                return;
            }
            // A headshot also falls through to the body-shot lines, so it raises both counters.
            // Example: HeadShotPoint 50 and BodyShotPoint 10 give 60 points for a headshot and 10
            // for a body shot.
            if (headshot_) {
                CurrentHeadShotCounter += 1;
                CurrentPoints += LevelDataRef.HeadShotPoint;
            }
            CurrentBodyShotCounter += 1;
            CurrentPoints += LevelDataRef.BodyShotPoint;
            if (IsGameWon()){
                TurnOffAllCutOutCollider();
                HandleGameOver (true);
            }
        }

        /// <summary>
        /// Both thresholds must be met. Every enemy kill raises the body counter, so NormalKill
        /// counts all kills. Example: NormalKill 5 and HeadShotKill 2 win on the fifth kill if two
        /// of them were headshots.
        /// </summary>
        bool IsGameWon (){
            if (CurrentBodyShotCounter >= CurrLevelDataContainer.NormalKill && CurrentHeadShotCounter >= CurrLevelDataContainer.HeadShotKill){
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared end for a time-out, an innocent kill and a win. StopAllCoroutines ends the spawn
        /// loop along with any other coroutine on this component.
        /// </summary>
        void HandleGameOver (bool isWon_) {
            if (mTimerAudioSource != null) {
                mTimerAudioSource.Stop();
            }
            // Mission Completed / failed 
            _TargetPracticeUiRef.DisableShootButton();
            IsGameOver = true;
            IslevelStarted = false;
            StopAllCoroutines();
            if (isWon_) {
                // The streak must be raised before CalculateFinalPoints, which reads the
                // multiplier at CurrentWinStreak - 1; a loss raises LoseCount and leaves the
                // streak unchanged.
                CurrentWinStreak += 1;
            }else {
                LoseCount += 1;
            }
            CalculateFinalPoints (isWon_);

            _TargetPracticeUiRef.ShowResultScreen (isWon_);
        }

        /// <summary>
        /// Only a win is scored. Example: 120 points on a first win with multiplier 1.5 at index 0
        /// give 180; the float product is truncated toward zero and added to TotalPoints.
        /// WinStreakmultPlier needs an entry for every streak length reached.
        /// </summary>
        void CalculateFinalPoints (bool isWon_) {
            if (isWon_) {
                float temp = CurrentPoints;
                temp *= LevelDataRef.WinStreakmultPlier[CurrentWinStreak - 1];
                CurrentPoints = (int) temp;
                TotalPoints += CurrentPoints;
            }
        }

        public void OnSuccessfullAdWatch () {
            _TargetPracticeUiRef.OnSuccessFullAdWatched();
        }

        void TurnOffAllCutOutCollider () {
            for(int i=0;i<TargetCutoutListRef.Count;i++) {
                mTargetCutoutListRef[i].TurnOffAllColliders();
            }
        }

        void TurnOnAllCutOutCollider () {
            for(int i=0;i<TargetCutoutListRef.Count;i++) {
                mTargetCutoutListRef[i].TurnOnAllColliders();
            }
        }

        Vector2 mScreenCenter;
        Ray mRay;
        RaycastHit mHit;
        /// <summary>
        /// Casts a ray from the main camera through the screen center, up to 1000 units. On a
        /// Crowd-tagged head or body collider, the crosshair takes the aim color for enemies and
        /// the normal color for innocents. Hitting nothing resets it to normal; hitting anything
        /// else leaves it as it was. Nothing changes while the crosshair image is disabled.
        /// </summary>
        void HandleCrossHair () {
            mScreenCenter.x = Screen.width / 2f;
            mScreenCenter.y = Screen.height / 2f;

            mRay = TargetPracticeUiRef.HeroRef.CamHandlerRef.CameraMain.ScreenPointToRay(mScreenCenter);
            if (Physics.Raycast (mRay, out mHit, 1000)) {
                if (mHit.collider.gameObject.tag == "Crowd") {
                    if (mHit.collider.gameObject.name == BODY_COLLIDER_NAME || mHit.collider.gameObject.name == HEAD_COLLIDER_NAME) {
                        if (TargetPracticeUiRef.CrosshairObject.GetComponent<Image>().enabled == true) {
                            if (mInnocentCutOutType.Contains (mHit.collider.GetComponentInParent<TargetCutout>().CutOutTypeRef)){
                                TargetPracticeUiRef.CrosshairObject.GetComponent<Image> ().color = TargetPracticeUiRef.CrossHairNormalColor;
                            }
                            else {
                                TargetPracticeUiRef.CrosshairObject.GetComponent<Image> ().color = TargetPracticeUiRef.CrossHairAimColor;
                            }
                        }
                    }
                }
            }
            else {
                if (TargetPracticeUiRef.CrosshairObject.GetComponent<Image>().enabled == true) {
                    TargetPracticeUiRef.CrosshairObject.GetComponent<Image> ().color = TargetPracticeUiRef.CrossHairNormalColor;
                }
            }
        }

        /// <summary>
        /// Pauses or resumes the countdown beep; it does nothing before the beep has started.
        /// </summary>
        public void HandleTimerAudio(bool pause_) {
            if (mTimerAudioSource != null) {
                if (pause_) {
                    mTimerAudioSource.Pause();
                }
                else {
                    mTimerAudioSource.Play();
                }
            }
        }
    
        /// <summary>
        /// Female innocents, other innocents (the Cop included) and enemies each get their own hit
        /// sound.
        /// </summary>
        void PlayCutOutDeathSound (CutOutType cutOutType_) {
            if (mInnocentCutOutType.Contains (cutOutType_)) {
                if (mInnocentFemaleCutOutTypeList.Contains (cutOutType_)) {
                    SoundManager.Instance.PlaySFXSound (SoundManager.SFX.TARGET_FEMALE_HIT, false, 1f);
                }
                else {
                   SoundManager.Instance.PlaySFXSound (SoundManager.SFX.TARGET_INNOCENT_HIT, false, 1f);
                }
            }
            else {
                SoundManager.Instance.PlaySFXSound (SoundManager.SFX.TARGET_HIT, false, 1f);
            }
        }
    }
}
