/*
 * Central audio player: it builds pools of AudioSource components on its own GameObject for SFX,
 * music, UI sounds and voice-over. It looks up clips by enum value in lists filled in the
 * inspector, and routes each pool to an AudioMixer group. Each play call takes a source from its
 * pool through GetAudioSource, which stamps the source with Time.time. The CheckForQueueStatus
 * coroutine clears that stamp every 0.2 seconds once the source has stopped, so a zero stamp means
 * free. Music and sound on/off state comes from SavedData integer preferences and is written to
 * exposed mixer parameters. The pools are filled in Start, so play calls must come after it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.Audio;
using System;
using NorraLio.GameStateMachine;



public class SoundManager : MonoBehaviour {

    #region <ENUM>

    /// <summary>
    /// The clip lists pair these values with clips in the inspector; Unity stores enum fields as
    /// their integer value, so inserting or reordering members here shifts every existing
    /// assignment.
    /// </summary>
    public enum MUSIC {
        MAIN_BG,
        MUMBAI_AMBIENT,
        DESERT_AMBIENT,
    }

    /// <summary>
    /// Matched against _SfxSoundContainerList; every value passed to a play call needs an entry
    /// there.
    /// </summary>
    public enum SFX
    {

       SHOOT_PISTOL,
       SHOOT_SNIPER,
       SHOOT_SUBMISSION,
       FOOTSTEP,
       ZOOM_IN,
       ZOOM_OUT,
       WEAPON_SWITCH,
       MELEELIFTING,
       MELEEPUNGI,
       MELEERANDOM01,
       MELEERANDOM02,
       MELEERANDOM03,
       MELEESPECIAL01,
       MELEESPECIAL02,
       RELOADING_1,
       THROWABLE,
       JUMP01,
       LANDING01,
       BULLET_TRAIL,
       RELOADING_2,
       JUMP02,
       JUMP03,
       LAND02,
       LAND03,
       FEMALE_DEATH,
       MALE_DEATH,
       UPGRADE_SUCCESS,
       CHAPTER_UNLOCK,
       LEVEL_UP,

       TARGET_HIT,
       TARGET_INNOCENT_HIT,
       TARGET_TIME_BEEP,
       TARGET_FEMALE_HIT,
    }

    /// <summary>
    /// Played through the voice-over pool; the Quit_ and Melee_Fight_ entries are also picked at
    /// random by the lists at the end of the class.
    /// </summary>
    public enum VOICEOVER
    {
        RoleSelection,

        Welcome_Official,

        LevelUp,
        Feedback,
        Rateit_1,
        RateIt_2,
        Agent_Entry,
        Cop_Entry,
        Rogue_Entry,
        Quit_1,
        Quit_2,
        Melee_Fight_1,
        Melee_Fight_2,
        Melee_Fight_3,
        Funny_Element_1,
        Funny_Element_2,
        Funny_Element_3,
        Funny_Element_4,
        Funny_Element_5,
        Funny_Element_6,
        Retry_1,
        Retry_2,
        Retry_3,
        Retry_4,
        Retry_5,
        Retry_6,
        Retry_7,
        Retry_8,
        Retry_9,
        Retry_10,
        Retry_11,
        Bracelet_Check,
        Goggle_Check,
        Armor_Check,
        Gun_Check,
        Win_Screen_Kaamal,
        Win_Screen_WellPlayed,
        Win_Screen_TooGood

    }

    public enum UISOUND {

        BUTTON_CLICK,
        POWERUP_BUTTON_CLICK,
        POPUP,
        COIN_INCREMENT,
        NAVIGATION_ARROW,
    }

    /// <summary>
    /// These clips are not played by the manager's pools; ThreeDSoundHandler fetches them with
    /// GetThreeDSoundAudioClip and plays them on its own AudioSource.
    /// </summary>
    public enum THREEDSOUND {
        PIEGON_IDLE,
        PIEGON_FLY,
        BUS_ENGINE,
        RIKSHAW_ENGINE,
        TAXI_ENGINE
    }


    #endregion

    #region <GLOBAL_VARIABLE>
    /// <summary>
    /// Cached reference, filled lazily by Instance.
    /// </summary>
    private static SoundManager sInstance;


    /// <summary>
    /// Number of AudioSource components InitAudioSourcePool creates for the SFX pool; zero leaves
    /// that pool empty.
    /// </summary>
    [SerializeField]
    private int _No_Sfx_AudioSource_Pool;
    [SerializeField]
    private int _No_Music_AudioSource_Pool;
    [SerializeField]
    private int _No_VoiceOver_AudioSource_Pool;
    [SerializeField]
    private int _No_UISound_AudioSource_Pool;


    /// <summary>
    /// The mixer must expose parameters named musicVol and audioVol; HandleVolumeChange, MuteSound
    /// and UnMuteSound write them in decibels.
    /// </summary>
    [SerializeField]
    private AudioMixer _MasterMixer;

    

    [SerializeField]
    List<SoundContainer_MUSIC> _MusicSoundContainerList = new List<SoundContainer_MUSIC>();

    [SerializeField]
    List<SoundContainer_SFX> _SfxSoundContainerList = new List<SoundContainer_SFX>();

    [SerializeField]
    List<SoundContainer_VOICEOVER> _VoiceOverSoundContainerList = new List<SoundContainer_VOICEOVER>();

    [SerializeField]
    List<SoundContainer_UISOUND> _UISoundSoundContainerList = new List<SoundContainer_UISOUND>();

    [SerializeField]
    List<SoundContainer_THREEDSOUND> _3DSoundContainerList = new List<SoundContainer_THREEDSOUND>();


    /// <summary>
    /// Runtime pools built by InitAudioSourcePool; an entry's PlayTime is zero while free and holds
    /// the Time.time of its last claim otherwise.
    /// </summary>
    public List<AudioSourceContainer> mSFXAudioSourcePoolList = new List<AudioSourceContainer>();
    List<AudioSourceContainer> mMusicAudioSourcePoolList = new List<AudioSourceContainer>();
    List<AudioSourceContainer> mVoiceOverAudioSourcePoolList = new List<AudioSourceContainer>();
    List<AudioSourceContainer> mUISoundAudioSourcePoolList = new List<AudioSourceContainer>();

    /// <summary>
    /// Maps each AudioMixerGroupType to a mixer group; GetAudiioMixerGroup takes the first entry of
    /// a given type.
    /// </summary>
    [SerializeField]
    List<AudioMixerGroupContainer> _AudioMixerContainer = new List<AudioMixerGroupContainer>();

    /// <summary>
    /// Default is the group PlayMusicSound uses when no type is passed, so the container list needs
    /// an entry for it as well.
    /// </summary>
    public enum AudioMixerGroupType {
        Default,
        Music_Ambience,
        Music_Menu,
        SFX,
        ThreeDSound,
        UISound,
        VoiceOver
    } 

    #endregion


    #region <CLASS>
    /// <summary>
    /// Serializable pair, so that a clip can be assigned to each enum value in the inspector; the
    /// other SoundContainer_ classes repeat this shape for their own enum.
    /// </summary>
    [Serializable]
    public class SoundContainer_SFX {
        [SerializeField]
        private SFX _SoundName;

        [SerializeField]
        private AudioClip _Clip;

        public SoundContainer_SFX(SFX soundName_ , AudioClip audioClip_) {
            this._Clip = audioClip_;
            this._SoundName = soundName_;
        }

        public SFX SoundName {
            get { return _SoundName; }
            set { _SoundName = value; }
        }

        public AudioClip AudioClipSound {
            get { return _Clip; }
            set { _Clip = value; }
        }
    }

    [Serializable]
    public class SoundContainer_MUSIC {
        [SerializeField]
        private MUSIC _SoundName;

        [SerializeField]
        private AudioClip _Clip;

        public SoundContainer_MUSIC(MUSIC soundName_, AudioClip audioClip_) {
            this._Clip = audioClip_;
            this._SoundName = soundName_;
        }

        public MUSIC SoundName {
            get { return _SoundName; }
            set { _SoundName = value; }
        }

        public AudioClip AudioClipSound {
            get { return _Clip; }
            set { _Clip = value; }
        }
    }

    [Serializable]
    public class SoundContainer_VOICEOVER {
        [SerializeField]
        private VOICEOVER _SoundName;

        [SerializeField]
        private AudioClip _Clip;

        public SoundContainer_VOICEOVER(VOICEOVER soundName_, AudioClip audioClip_) {
            this._Clip = audioClip_;
            this._SoundName = soundName_;
        }

        public VOICEOVER SoundName {
            get { return _SoundName; }
            set { _SoundName = value; }
        }

        public AudioClip AudioClipSound {
            get { return _Clip; }
            set { _Clip = value; }
        }
    }

    [Serializable]
    public class SoundContainer_UISOUND {
        [SerializeField]
        private UISOUND _SoundName;

        [SerializeField]
        private AudioClip _Clip;

        public SoundContainer_UISOUND(UISOUND soundName_, AudioClip audioClip_) {
            this._Clip = audioClip_;
            this._SoundName = soundName_;
        }

        public UISOUND SoundName {
            get { return _SoundName; }
            set { _SoundName = value; }
        }

        public AudioClip AudioClipSound {
            get { return _Clip; }
            set { _Clip = value; }
        }
    }

    [Serializable]
    public class SoundContainer_THREEDSOUND {
        [SerializeField]
        private THREEDSOUND _SoundName;

        [SerializeField]
        private AudioClip _Clip;

        public SoundContainer_THREEDSOUND(THREEDSOUND soundName_, AudioClip audioClip_) {
            this._Clip = audioClip_;
            this._SoundName = soundName_;
        }

        public THREEDSOUND SoundName {
            get { return _SoundName; }
            set { _SoundName = value; }
        }

        public AudioClip AudioClipSound {
            get { return _Clip; }
            set { _Clip = value; }
        }
    }

    /// <summary>
    /// Pool entry that ties a runtime AudioSource to the time it was claimed; only PlayTime is
    /// serialized, so it shows in the inspector while the source does not.
    /// </summary>
    [Serializable]
    public class AudioSourceContainer {
        AudioSource mAsr;

        [SerializeField]
        float mPlayTime;

        public AudioSourceContainer(AudioSource asr_, float time_) {
            this.mAsr = asr_;
            this.mPlayTime = time_;
        }

        public AudioSource Asr { get { return mAsr; } set { mAsr = value; } }
        public float PlayTime { get { return mPlayTime; } set { mPlayTime = value; } }
    }

    /// <summary>
    /// Inspector entry pairing a mixer group with the type used to look it up.
    /// </summary>
    [Serializable]
    public class AudioMixerGroupContainer {
        [SerializeField]
        AudioMixerGroup mAudioMixerGroup;

        [SerializeField]
        AudioMixerGroupType mAudioMixerGroupType;

        public AudioMixerGroupContainer(AudioMixerGroup amix_, AudioMixerGroupType mAudioMixerGroupType_) {
            this.mAudioMixerGroup = amix_;
            this.mAudioMixerGroupType = mAudioMixerGroupType_;
        }

        public AudioMixerGroup AudioMixerGroupComponent { get { return mAudioMixerGroup; } set { mAudioMixerGroup = value; } }
        public AudioMixerGroupType AudioMixerGroupType { get { return mAudioMixerGroupType; } set { mAudioMixerGroupType = value; } }
    }

    #endregion

    #region <GETTERS_AND_SETTERS>

    /// <summary>
    /// Searches the scene with FindObjectOfType only while the cache is null; the result stays null
    /// if no SoundManager exists, and the next access searches again.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<SoundManager>();
            }
            return sInstance;
        }
    }
    #endregion

    #region <MONOBEHAVIOUR_FUNCTION>
    /// <summary>
    /// The pools are built before the coroutine starts scanning them and before mixer levels are
    /// applied.
    /// </summary>
    void Start () {
        InitAudioSourcePool();
        StartCoroutine(CheckForQueueStatus());
        
        HandleVolumeChange();
    }
	
	/// <summary>
	/// Reads the music and audio on/off preferences, writing 1 (on) for any that has never been
	/// stored. Each exposed mixer parameter is then set to 0 dB for a value of 1 and to -80 dB, the
	/// mixer's silent floor, for any other value. Example: PREF_ISMUSIC = 0 with PREF_ISAUDIO
	/// missing gives musicVol -80 and audioVol 0. Call it again after a preference changes to apply
	/// the change.
	/// </summary>
	public void HandleVolumeChange () {
       
        int musicVol = -1;
        int audioVol = -1;

        if ( !PlayerPrefs.HasKey(SavedData.INT_PREF.PREF_ISMUSIC.ToString()) ) {
            SavedData.StoreData(SavedData.INT_PREF.PREF_ISMUSIC,1);
        }


        if (!PlayerPrefs.HasKey(SavedData.INT_PREF.PREF_ISAUDIO.ToString())) {
            SavedData.StoreData(SavedData.INT_PREF.PREF_ISAUDIO, 1);
        }

        // Falls back to 1 if the key is still absent after the store above.
        if (!PlayerPrefs.HasKey(SavedData.INT_PREF.PREF_ISMUSIC.ToString())) {
            musicVol = 1;
        }
        else {
            musicVol = SavedData.GetData(SavedData.INT_PREF.PREF_ISMUSIC);
          
        }


        if (!PlayerPrefs.HasKey(SavedData.INT_PREF.PREF_ISAUDIO.ToString())) {
            audioVol = 1;
        }
        else
        {
            audioVol = SavedData.GetData(SavedData.INT_PREF.PREF_ISAUDIO);
        }


        if (musicVol == 1)
        {
            _MasterMixer.SetFloat("musicVol", 0);
        }
        else
        {
            _MasterMixer.SetFloat("musicVol", -80);
        }

        if (audioVol == 1)
        {
            _MasterMixer.SetFloat("audioVol", 0);
        }
        else
        {
            _MasterMixer.SetFloat("audioVol", -80);
        }

    }


    /// <summary>
    /// Silences only the channels the player has switched on (preference non-zero); a channel
    /// already switched off stays at -80, so UnMuteSound later restores exactly the enabled ones.
    /// </summary>
    public void MuteSound()
    {

        if(SavedData.GetData(SavedData.INT_PREF.PREF_ISAUDIO) != 0)
        {
            _MasterMixer.SetFloat("audioVol", -80);

        }

        if (SavedData.GetData(SavedData.INT_PREF.PREF_ISMUSIC) != 0) {
            _MasterMixer.SetFloat("musicVol", -80);
        }

    }

    /// <summary>
    /// Counterpart of MuteSound: only channels whose preference is on go back to 0 dB, so a channel
    /// switched off stays silent.
    /// </summary>
    public void UnMuteSound()
    {
        if (SavedData.GetData(SavedData.INT_PREF.PREF_ISAUDIO) != 0)
        {
            _MasterMixer.SetFloat("audioVol", 0);

        }

        if (SavedData.GetData(SavedData.INT_PREF.PREF_ISMUSIC) != 0)
        {
            _MasterMixer.SetFloat("musicVol", 0);
        }

    }


    /// <summary>
    /// Adds every pooled AudioSource to this GameObject, with pool sizes taken from the serialized
    /// counts. SFX, UI and voice-over sources get their mixer group once here; music sources get
    /// none because PlayMusicSound assigns a group on every play.
    /// </summary>
    void InitAudioSourcePool() {

        for(int i = 0; i < _No_Sfx_AudioSource_Pool; i++) {
            AudioSourceContainer asrC = new AudioSourceContainer(this.gameObject.AddComponent<AudioSource>(), 0.0f);

            AudioSource a = asrC.Asr;
            
            a.loop = false;
            a.playOnAwake = false;
            // Needs an SFX entry in _AudioMixerContainer.
            a.outputAudioMixerGroup = GetAudiioMixerGroup(AudioMixerGroupType.SFX);

            mSFXAudioSourcePoolList.Add(asrC);
        }


        for (int i = 0; i < _No_Music_AudioSource_Pool; i++) {
            AudioSourceContainer asrC = new AudioSourceContainer(this.gameObject.AddComponent<AudioSource>(), 0.0f);

            AudioSource a = asrC.Asr;
            a.loop = false;
            a.playOnAwake = false;

            mMusicAudioSourcePoolList.Add(asrC);
        }


        for (int i = 0; i < _No_UISound_AudioSource_Pool; i++) {
            AudioSourceContainer asrC = new AudioSourceContainer(this.gameObject.AddComponent<AudioSource>(), 0.0f);

            AudioSource a = asrC.Asr;
            a.loop = false;
            a.playOnAwake = false;
            a.outputAudioMixerGroup = GetAudiioMixerGroup(AudioMixerGroupType.UISound);
            mUISoundAudioSourcePoolList.Add(asrC);
        }


        for (int i = 0; i < _No_VoiceOver_AudioSource_Pool; i++) {
            AudioSourceContainer asrC = new AudioSourceContainer(this.gameObject.AddComponent<AudioSource>(), 0.0f);

            AudioSource a = asrC.Asr;
            a.loop = false;
            a.playOnAwake = false;
            a.outputAudioMixerGroup = GetAudiioMixerGroup(AudioMixerGroupType.VoiceOver);

            mVoiceOverAudioSourcePoolList.Add(asrC);
        }

    }

	
	void Update () {
		
	}
    #endregion

    #region <PUBLIC METHODS>
    /// <summary>
    /// Linear search of _AudioMixerContainer that returns the group of the first entry with the
    /// given type.
    /// </summary>
    public AudioMixerGroup GetAudiioMixerGroup(AudioMixerGroupType audioMixerGroupType_) {
        return _AudioMixerContainer.Find(obj => obj.AudioMixerGroupType == audioMixerGroupType_).AudioMixerGroupComponent;
    }
    #endregion

    #region <COURUNTINE>
    /// <summary>
    /// Loops without end. Every 0.2 seconds it resets PlayTime to 0 for any pooled source that has
    /// a claim stamp but is no longer playing, which returns that source to the free count
    /// GetAudioSource checks. A source can therefore look busy for up to 0.2 seconds after its clip
    /// ends, and a looping source is never freed here while it plays.
    /// </summary>
    IEnumerator CheckForQueueStatus() {

        while (true) {
            
            for (int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
                AudioSourceContainer asrC = mSFXAudioSourcePoolList[i];

                if (asrC.PlayTime > 0 && !asrC.Asr.isPlaying)
                {
                    asrC.PlayTime = 0;
                }
            }

            for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++)
            {
                AudioSourceContainer asrC = mMusicAudioSourcePoolList[i];

                if (asrC.PlayTime > 0 && !asrC.Asr.isPlaying)
                {
                    asrC.PlayTime = 0;
                }
            }

            for (int i = 0; i < mUISoundAudioSourcePoolList.Count; i++)
            {
                AudioSourceContainer asrC = mUISoundAudioSourcePoolList[i];

                if (asrC.PlayTime > 0 && !asrC.Asr.isPlaying)
                {
                    asrC.PlayTime = 0;
                }
            }

            for (int i = 0; i < mVoiceOverAudioSourcePoolList.Count; i++)
            {
                AudioSourceContainer asrC = mVoiceOverAudioSourcePoolList[i];

                if (asrC.PlayTime > 0 && !asrC.Asr.isPlaying)
                {
                    asrC.PlayTime = 0;
                }
            }

            yield return new WaitForSeconds(0.2f);
        }
    }
    #endregion

    #region <HELPER_FUNCTION>
    /// <summary>
    /// Picks a source from the given pool and stamps its PlayTime with Time.time. If any entry is
    /// marked free (PlayTime &lt;= 0), it takes the first source in list order that is not playing,
    /// which may be one whose stamp the coroutine has not yet cleared. If no entry is marked free,
    /// it takes the entry with the oldest stamp and cuts off what it was playing. Example: stamps
    /// 4.0, 2.5 and 6.1, all busy, give the second source.
    /// </summary>
    AudioSource GetAudioSource(List<AudioSourceContainer> audioSourceContainerList_) {
        AudioSourceContainer asrC = null;
        int Count = audioSourceContainerList_.Count(obj => obj.PlayTime <= 0);

        if (Count > 0) {
            for (int i = 0; i < audioSourceContainerList_.Count; i++) {
                if (!audioSourceContainerList_[i].Asr.isPlaying) {
                    asrC = audioSourceContainerList_[i];
                    break;
                }
            }

            asrC.PlayTime = Time.time;
            return asrC.Asr;
        }

        asrC = GetMinTimeAudioSourceContainer(audioSourceContainerList_);
        asrC.PlayTime = Time.time;

        return asrC.Asr;
    }

    /// <summary>
    /// Linear scan for the smallest PlayTime that returns null for an empty list. Ties keep the
    /// earliest index because the comparison is strict, so 3.2, 1.5, 1.5 returns index 1.
    /// </summary>
    AudioSourceContainer GetMinTimeAudioSourceContainer(List<AudioSourceContainer> asr_) {
        if (asr_.Count == 0)
            return null;

        int index = 0;
        float min = asr_[0].PlayTime;

        for (int i = 1; i < asr_.Count; i++) {
            if (asr_[i].PlayTime < min) {
                min = asr_[i].PlayTime;
                index = i;
            }
        }

        return asr_[index];
    }

    /// <summary>
    /// Like the other clip getters below, it returns the clip of the first container whose
    /// SoundName matches; later duplicates are ignored.
    /// </summary>
    public AudioClip GetSfxAudioClip(SFX soundName_) {
        return _SfxSoundContainerList.Find(obj => obj.SoundName == soundName_).AudioClipSound;
    }

    public AudioClip GetMusicAudioClip(MUSIC soundName_) {
        return _MusicSoundContainerList.Find(obj => obj.SoundName == soundName_).AudioClipSound;
    }

    public AudioClip GetVoiceOverAudioClip(VOICEOVER soundName_) {
        return _VoiceOverSoundContainerList.Find(obj => obj.SoundName == soundName_).AudioClipSound;
    }

    public AudioClip GetUISoundAudioClip(UISOUND soundName_) {
        return _UISoundSoundContainerList.Find(obj => obj.SoundName == soundName_).AudioClipSound;
    }

    public AudioClip GetThreeDSoundAudioClip(THREEDSOUND soundName_) {
        return _3DSoundContainerList.Find(obj => obj.SoundName == soundName_).AudioClipSound;
    }

    #endregion

    #region <PUBLIC METHODS>
    /// <summary>
    /// Loop and volume are set on every call because a pooled source keeps whatever the previous
    /// play left on it; the output stays the SFX group set in InitAudioSourcePool.
    /// </summary>
    public void PlaySFXSound(SFX soundName_, bool loop_ = false, float volume_ = 1.0f) {
        AudioSource audioSource = GetAudioSource(mSFXAudioSourcePoolList);

        audioSource.loop    = loop_;
        audioSource.clip    = GetSfxAudioClip(soundName_);
        audioSource.volume  = volume_;

        audioSource.Play();
    }

    /// <summary>
    /// Same as PlaySFXSound, but it hands back the source so the caller can stop a looping effect.
    /// The source stays in the pool, so a later call can take it once it holds the oldest stamp.
    /// </summary>
    public AudioSource PlaySFXSoundReturnVal(SFX soundName_, bool loop_ = false, float volume_ = 1.0f) {
        AudioSource audioSource = GetAudioSource(mSFXAudioSourcePoolList);
        audioSource.loop = loop_;
        audioSource.clip = GetSfxAudioClip(soundName_);
        audioSource.volume = volume_;
        audioSource.Play();

        return audioSource;
    }

    /// <summary>
    /// Sets the output group on every call, so a music source can move between groups; leaving out
    /// the last argument routes the source through the Default group.
    /// </summary>
    public void PlayMusicSound(MUSIC soundName_, bool loop_ = false, float volume_ = 1.0f, AudioMixerGroupType audioMixerGroupType_ = AudioMixerGroupType.Default) {
        Debug.Log("PlayMusicSound " + soundName_);

        AudioSource audioSource = GetAudioSource(mMusicAudioSourcePoolList);

        audioSource.loop    = loop_;
        audioSource.clip    = GetMusicAudioClip(soundName_);
        audioSource.volume  = volume_;

        audioSource.outputAudioMixerGroup = GetAudiioMixerGroup(audioMixerGroupType_);

        audioSource.Play();
    }

    public void PlayUISound(UISOUND soundName_, bool loop_ = false, float volume_ = 1.0f) {

        AudioSource audioSource = GetAudioSource(mUISoundAudioSourcePoolList);

        audioSource.loop    = loop_;
        audioSource.clip    = GetUISoundAudioClip(soundName_);
        audioSource.volume  = volume_;

        audioSource.Play();
    }

    public void PlayVoiceOverSound(VOICEOVER soundName_, bool loop_ = false, float volume_ = 1.0f) {

        AudioSource audioSource = GetAudioSource(mVoiceOverAudioSourcePoolList);

        audioSource.loop    = loop_;
        audioSource.clip    = GetVoiceOverAudioClip(soundName_);
        audioSource.volume  = volume_;

        audioSource.Play();
    }

    /// <summary>
    /// Stops every source in the pool; the coroutine clears their PlayTime stamps on its next pass,
    /// not this method.
    /// </summary>
    public void StopSFXSound() {
        for(int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
            mSFXAudioSourcePoolList[i].Asr.Stop();
        }
    }

    public void StopMusicSound() {
        for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++) {
            mMusicAudioSourcePoolList[i].Asr.Stop();
        }
    }

    public void StopUISound() {
        for(int i = 0; i < mUISoundAudioSourcePoolList.Count; i++) {
            mUISoundAudioSourcePoolList[i].Asr.Stop();
        }
    }

    public void StopVoiceOverSound() {
        for(int i = 0; i < mVoiceOverAudioSourcePoolList.Count; i++) {
            mVoiceOverAudioSourcePoolList[i].Asr.Stop();
        }
    }

    /// <summary>
    /// Stops all four pools; 3D sounds played by ThreeDSoundHandler use their own sources and are
    /// not affected.
    /// </summary>
    public void StopAllAudio() {

        for (int i = 0; i < mVoiceOverAudioSourcePoolList.Count; i++) {
            mVoiceOverAudioSourcePoolList[i].Asr.Stop();
        }

        for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++) {
            mMusicAudioSourcePoolList[i].Asr.Stop();
        }

        for (int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
            mSFXAudioSourcePoolList[i].Asr.Stop();
        }

        for (int i = 0; i < mUISoundAudioSourcePoolList.Count; i++) {
            mUISoundAudioSourcePoolList[i].Asr.Stop();
        }
    }
    #endregion

    #region <EVENT>
    /// <summary>
    /// These subscriptions are paired with the removals in OnDisable, so the static events stop
    /// calling this manager once it is disabled or destroyed.
    /// </summary>
    void OnEnable() {
        NorraLio.GameStateMachine.AnimationState.OnExitAnimationStart     += CbUiExitAnimatioStart;

        DirectionalNavigationHandler.OnLocationSelected += PlayNavigatioArrowClicked;
    }

    void OnDisable() {
        NorraLio.GameStateMachine.AnimationState.OnExitAnimationStart -= CbUiExitAnimatioStart;

        DirectionalNavigationHandler.OnLocationSelected -= PlayNavigatioArrowClicked;
    }

    void PlayNavigatioArrowClicked(Vector3 pos_) {
    }

    /// <summary>
    /// Stops voice-over whenever a UI exit animation starts, except when the current screen state
    /// is MissionDetail or HUD, where voice-over keeps playing.
    /// </summary>
    void CbUiExitAnimatioStart() {
        if (StateController.Instance.CurrentState == UIScreenState.MissionDetail || StateController.Instance.CurrentState == UIScreenState.HUD) {
            return;
        }
        StopVoiceOverSound();
    }



    #endregion

    /// <summary>
    /// Candidates for PlayQuitSound.
    /// </summary>
    List<VOICEOVER> mQuitVoiceOverSoundList = new List<VOICEOVER>() {
        VOICEOVER.Quit_1, VOICEOVER.Quit_2
    };

    public void PlayQuitSound() {

        // Random.Range with int bounds excludes the maximum, so randomKey is 0 or 1 here and
        // always a valid index.
        int randomKey = UnityEngine.Random.Range(0, mQuitVoiceOverSoundList.Count);
        Instance.PlayVoiceOverSound(mQuitVoiceOverSoundList[randomKey], false, 1);
    }

    List<VOICEOVER> mMeleeFightVoiceOverSoundList = new List<VOICEOVER>() {
        VOICEOVER.Melee_Fight_1, VOICEOVER.Melee_Fight_2, VOICEOVER.Melee_Fight_3
    };

    void CbMeleeStateChageEvent(HeroScript.MeleeState meleeState_) {
        if (meleeState_ == HeroScript.MeleeState.START) {
        }
    }

    public void PlayMeleeFightSound() {

        // Same pick over three entries, giving index 0, 1 or 2.
        int randomKey = UnityEngine.Random.Range(0, mMeleeFightVoiceOverSoundList.Count);
        Instance.PlayVoiceOverSound(mMeleeFightVoiceOverSoundList[randomKey], false, 1);
    }

    public void PlayEntryFightSound() {

    }
}
