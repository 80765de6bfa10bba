/*
 * Shows, for the selected mission, which character stats and which role are recommended, whether
 * the current character meets them, and how serious any shortfall is as a MissionCondition. Awake
 * collects one slot for each direct child of this object. UpdateRequiredSlot then reads the
 * recommendation count for the current chapter and mission from ChapterDBManager, shows that many
 * slots and fills each one through UpgradeIndividualSlotData. It ends by running
 * UpdateCharacterRequiredSlot for the role row. Both results are reset to NORMAL at the start of
 * each update, and the stat result only rises from there, so callers should read
 * CurrentRequiredResult and CurrentRoleRequiredResult after UpdateRequiredSlot returns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class MissionSelectionRequired : MonoBehaviour {
    /// <summary>
    /// Holds the three UI pieces of one requirement slot: the stat icon, the status badge inside it
    /// and the amount text. LoadAllSlot builds one of these for each child slot.
    /// </summary>
    [System.Serializable]
    public class RequiredSlotDataContainer {
        [SerializeField]
        private Image mMainIcon;
        [SerializeField]
        private Image mStatusIcon;
        [SerializeField]
        private Text mAmtText;
        
        public RequiredSlotDataContainer(Image mainIconImage_, Image statusIconImage_, Text amtText_) {
            mMainIcon = mainIconImage_;
            mStatusIcon = statusIconImage_;
            mAmtText = amtText_;
        }
        
        public Image MainIcon {
            get {
                return mMainIcon;
            }
            set {
                mMainIcon = value;
            }
        }
        public Image StatusIcon {
            get {
                return mStatusIcon;
            }
            set {
                mStatusIcon = value;
            }
        }
        public Text AmtText {
            get {
                return mAmtText;
            }
            set {
                mAmtText = value;
            }
        }
    }
    /// <summary>
    /// Maps a stat type to its icon sprite in the Inspector. UpdateRequiredSlot looks up the entry
    /// whose StatsType matches each recommended stat, so every stat a mission can recommend needs
    /// an entry here; otherwise Find returns null and reading MainSprite throws.
    /// </summary>
    [System.Serializable]
    public class StasIconImageContainer {
        [SerializeField]
        private Sprite mMainSprite;
        [SerializeField]
        private CharDBManager.Stats mStatsType;
        public Sprite MainSprite {
            get {
                return mMainSprite;
            }
            set {
                mMainSprite = value;
            }
        }
        public CharDBManager.Stats StatsType {
            get {
                return mStatsType;
            }
            set {
                mStatsType = value;
            }
        }
    }
    /// <summary>
    /// Maps a role to its icon sprite. UpdateCharacterRequiredSlot looks entries up by role, so
    /// each role that can be current or recommended needs an entry.
    /// </summary>
    [System.Serializable]
    public class RoleIconImageContainer {
        [SerializeField]
        private Sprite mMainSprite;
        [SerializeField]
        private CharDBManager.Roles mRoleType;
        public Sprite MainSprite {
            get {
                return mMainSprite;
            }
            set {
                mMainSprite = value;
            }
        }
        public CharDBManager.Roles RoleType {
            get {
                return mRoleType;
            }
            set {
                mRoleType = value;
            }
        }
    }
    /// <summary>
    /// Worst stat shortfall found by the last UpdateRequiredSlot. It is SOFT when a stat is below
    /// target but the mission is not blocked for that recommendation, and HARD when it is blocked.
    /// </summary>
    private MissionCondition mCurrentRequiredResult;
    public MissionCondition CurrentRequiredResult {
        get {
            return mCurrentRequiredResult;
        }
        set {
            mCurrentRequiredResult = value;
        }
    }
    /// <summary>
    /// Role check result from the last update. It is HARD only when the mission names a role that
    /// differs from the current role; otherwise it is NORMAL.
    /// </summary>
    private MissionCondition mCurrentRoleRequiredResult;
    public MissionCondition CurrentRoleRequiredResult {
        get {
            return mCurrentRoleRequiredResult;
        }
        set {
            mCurrentRoleRequiredResult = value;
        }
    }
    
    /// <summary>
    /// Status badge sprites: the arrow marks a met requirement and the warning sprite a missed one.
    /// UpgradeIndividualSlotData tints the warning yellow or red.
    /// </summary>
    [SerializeField]
    private Sprite _ArrowStatusSprite;
    [SerializeField]
    private Sprite _WarningStatusSprite;

    /// <summary>
    /// Role row, hidden entirely for daily missions.
    /// </summary>
    [SerializeField]
    private GameObject _RoleRequiredParent;
    [SerializeField]
    private Image _RoleIconImage;
    [SerializeField]
    private Image _RoleTickArrowImage;
    [SerializeField]
    private Image _RoleRedWarningImage;

    // To transfer SS stats to respective missions
    public List<CharDBManager.Stats> maxedOutSKStatsForPlay;
    
    /// <summary>
    /// Parallel to mSlotObjectList, so index i in both lists refers to the same child slot.
    /// UpdateRequiredSlot indexes this list by recommendation number.
    /// </summary>
    private List<RequiredSlotDataContainer> mRequiredSlotDataContainerList = new List<RequiredSlotDataContainer>();
    [SerializeField]
    private List<StasIconImageContainer> _StasIconImageContainerList = new List<StasIconImageContainer>();
    [SerializeField]
    private List<RoleIconImageContainer> _RoleIconImageContainerList = new List<RoleIconImageContainer>();
    
    private List<GameObject> mSlotObjectList = new List<GameObject>();
    
    /// <summary>
    /// Amount text colors. The first is used for met and soft-missed stats, and the second only for
    /// blocked (HARD) stats.
    /// </summary>
    private Color32 mRequiredTextNormalColor = new Color32(22, 217, 02, 255);
    private Color32 mRequiredTextHardColor = new Color32(202, 196, 170, 255);
    
    
    void Awake () {
	    LoadAllSlot();	
	}
	
	void Start () {
	}

    /// <summary>
    /// Treats every direct child as a slot, in hierarchy order. Each child must contain Stat_Icon
    /// with a Stat_Status_Icon child and Text_Amount_Bg with a Text_Amount child; if any is
    /// missing, Find returns null and the GetComponent call on it throws.
    /// </summary>
    private void LoadAllSlot() {
        for (int i = 0; i < this.transform.childCount; i++) {
            GameObject tempObj_ = this.transform.GetChild(i).gameObject;
            mSlotObjectList.Add(tempObj_);
            
            Image tempMainIcon = tempObj_.transform.Find("Stat_Icon").GetComponent<Image>();
            Image tempStatusImage = tempMainIcon.gameObject.transform.Find("Stat_Status_Icon").GetComponent<Image>();
            Text tempAmtText = tempObj_.transform.Find("Text_Amount_Bg").transform.Find("Text_Amount").GetComponent<Text>();

            mRequiredSlotDataContainerList.Add(new RequiredSlotDataContainer(tempMainIcon, tempStatusImage, tempAmtText));
        }
    }
    
    public void UpdateRequiredSlot(bool isDailyMission = false) {
        // Reset before any slot is evaluated, because the slot pass only ever raises the stat
        // result and the role pass sets the role result only when a role is named.
        CurrentRequiredResult = MissionCondition.NORMAL;
        CurrentRoleRequiredResult = MissionCondition.NORMAL;
        
        int recommndCount_ = -1;
        // Daily missions show no stat recommendations, so the count is forced to zero.
        if (isDailyMission) {
            recommndCount_ = 0;
        }
        else {
            recommndCount_ = ChapterDBManager.Instance.noOfRecommendationsPerMission(
                ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);   
        }
        
        
        // Shows the first recommndCount_ slots and hides the rest; for example, a count of 2 with
        // 4 slots activates slots 0 and 1. A count of zero or below hides every slot.
        for (int j = 0; j < this.mSlotObjectList.Count; j++) {
            if (recommndCount_ != 0 && (j + 1) <= recommndCount_)
                this.mSlotObjectList[j].SetActive(true);
            else
                this.mSlotObjectList[j].SetActive(false);
        }
        
        //TO CHECK IF THIS STAT HAS MAXED OUT
        maxedOutSKStatsForPlay = new List<CharDBManager.Stats>();

        // Recommendation i is written to slot i, so the count must not exceed the number of child
        // slots or the list index throws.
        for (int i = 0; i < recommndCount_; i++) {
            // The recommendation element comes back as a number and is cast to the Stats enum.
            CharDBManager.Stats statsType_ = (CharDBManager.Stats) ChapterDBManager.Instance.getRecommendationElement(
                ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, i);    

            // The icon is set here. UpgradeIndividualSlotData then sets the amount text and status
            // badge, using the same index as the recommendation number.
            this.mRequiredSlotDataContainerList[i].MainIcon.sprite =_StasIconImageContainerList.Find(obj => obj.StatsType == statsType_).MainSprite;
            UpgradeIndividualSlotData(this.mRequiredSlotDataContainerList[i], statsType_, i);
            
        }
        // Runs after the stat loop. The role check writes only CurrentRoleRequiredResult and
        // leaves the stat result alone.
        UpdateCharacterRequiredSlot(isDailyMission);
    }

    private void UpdateCharacterRequiredSlot(bool isDailyMission = false) {
        // Daily missions skip the role check, so the role result stays at the NORMAL set by
        // UpdateRequiredSlot.
        if (isDailyMission) {
            _RoleRequiredParent.SetActive(false);
        }
        else {
            _RoleRequiredParent.SetActive(true);
        
            CharDBManager.Roles recommendedCharacter = ChapterDBManager.Instance.getCharCondition(
                ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);
            // With no recommended role, the current role's icon is shown with a tick and the role
            // result stays NORMAL.
            if (recommendedCharacter == CharDBManager.Roles.NONE) {
                _RoleIconImage.sprite = _RoleIconImageContainerList.Find(obj => (int) obj.RoleType == CharDBManager.Instance.currentRole).MainSprite;
                _RoleTickArrowImage.gameObject.SetActive(true);
                _RoleRedWarningImage.gameObject.SetActive(false);
            }
            else {
                _RoleIconImage.sprite = _RoleIconImageContainerList.Find(obj => obj.RoleType == recommendedCharacter).MainSprite;
                // The current role is held as an int, so the enum is cast for the comparison.
                if ((int) recommendedCharacter == CharDBManager.Instance.currentRole) {
                    _RoleTickArrowImage.gameObject.SetActive(true);
                    _RoleRedWarningImage.gameObject.SetActive(false);
                    
                    CurrentRoleRequiredResult = MissionCondition.NORMAL;
                }
                else {
                    _RoleTickArrowImage.gameObject.SetActive(false);
                    _RoleRedWarningImage.gameObject.SetActive(true);
                    
                    CurrentRoleRequiredResult = MissionCondition.HARD;

                }
            }
        }
        
    }

    
    /// <summary>
    /// Fills one slot for recommendation recommndno_. It reads the current value and the target for
    /// the stat, writes the target into the amount text, and records the stat in
    /// maxedOutSKStatsForPlay when the target is above the maximum for the current role and
    /// sub-role. It then picks the badge and text color and may raise mCurrentRequiredResult.
    /// </summary>
    private void UpgradeIndividualSlotData(RequiredSlotDataContainer reqSlotContainer_, CharDBManager.Stats statsType_, int recommndno_) {
        // Both values start at -1, so for a stat with no case below they stay equal: the slot
        // shows a white arrow and keeps whatever amount text it already had.
        float currStatAmt_ = -1;
        float ReqStatAmt_ = -1;
        
        Debug.Log("vvvvvvvvvvvvvvvvv");
        switch (statsType_) {
            case CharDBManager.Stats.GUN_POWER:
            currStatAmt_ = CharDBManager.Instance.getGunPower(CharDBManager.Instance.currentRole , CharDBManager.Instance.currentSubRole);
            ReqStatAmt_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
            Debug.Log(ReqStatAmt_ + " vmissionStatDatamissionStatDatamissionStatDatamissionStatData "+ CharDBManager.Instance.getGunPowerMax(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole));
            if (ReqStatAmt_ > CharDBManager.Instance.getGunPowerMax(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole)) {
                maxedOutSKStatsForPlay.Add(CharDBManager.Stats.GUN_POWER);
            }

            reqSlotContainer_.AmtText.text = ReqStatAmt_.ToString();
            break;
            
            case CharDBManager.Stats.GUN_RANGE:
            currStatAmt_ = CharDBManager.Instance.getGunRange(CharDBManager.Instance.currentRole , CharDBManager.Instance.currentSubRole);
            ReqStatAmt_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
            if (ReqStatAmt_ > CharDBManager.Instance.getGunRangeMax(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole)) {
                maxedOutSKStatsForPlay.Add(CharDBManager.Stats.GUN_RANGE);
            }

            reqSlotContainer_.AmtText.text = ReqStatAmt_.ToString();
            break;
            
            case CharDBManager.Stats.GUN_ZOOM:
            currStatAmt_ = CharDBManager.Instance.getGunZoom(CharDBManager.Instance.currentRole , CharDBManager.Instance.currentSubRole);
            ReqStatAmt_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
            if (ReqStatAmt_ > CharDBManager.Instance.getGunZoomMax(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole)) {
                maxedOutSKStatsForPlay.Add(CharDBManager.Stats.GUN_ZOOM);
            }

            // Zoom is shown multiplied by 100, so a stored target of 0.5 appears as 50.
            reqSlotContainer_.AmtText.text = (ReqStatAmt_ * 100).ToString();
            break;
            
            case CharDBManager.Stats.GUN_STABILITY:
            currStatAmt_ = CharDBManager.Instance.getGunStability(CharDBManager.Instance.currentRole , CharDBManager.Instance.currentSubRole);
            ReqStatAmt_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
            if (ReqStatAmt_ > CharDBManager.Instance.getGunStabilityMax(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole)) {
                maxedOutSKStatsForPlay.Add(CharDBManager.Stats.GUN_STABILITY);
            }

            reqSlotContainer_.AmtText.text = ReqStatAmt_.ToString();
            break;
            
            case CharDBManager.Stats.GUN_CLIPSIZE:
            currStatAmt_ = CharDBManager.Instance.getGunClipSize(CharDBManager.Instance.currentRole , CharDBManager.Instance.currentSubRole);
            ReqStatAmt_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
            if (ReqStatAmt_ > CharDBManager.Instance.getGunClipSizeMax(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole)) {
                maxedOutSKStatsForPlay.Add(CharDBManager.Stats.GUN_CLIPSIZE);
            }

            reqSlotContainer_.AmtText.text = ReqStatAmt_.ToString();
            break;
            
            case CharDBManager.Stats.GUN_MELEE_POWER:
            currStatAmt_ = CharDBManager.Instance.getGunMeleePower(CharDBManager.Instance.currentRole , CharDBManager.Instance.currentSubRole);
            ReqStatAmt_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
            if (ReqStatAmt_ > CharDBManager.Instance.getGunMeleePowerMax(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole)) {
                maxedOutSKStatsForPlay.Add(CharDBManager.Stats.GUN_MELEE_POWER);
            }

            reqSlotContainer_.AmtText.text = ReqStatAmt_.ToString();
            break;
        }
        
        // A stat at or above its target counts as met, and equality passes: a current value of 40
        // against a target of 40 shows the white arrow.
        if (currStatAmt_ >= ReqStatAmt_) {
            reqSlotContainer_.StatusIcon.sprite = _ArrowStatusSprite;
            reqSlotContainer_.StatusIcon.color = Color.white;
            
            reqSlotContainer_.AmtText.color = mRequiredTextNormalColor;
            
        }
        else {
            // For a missed stat, the mission's blocked flag for this recommendation decides
            // between a red warning with HARD and a yellow warning with SOFT.
            if (ChapterDBManager.Instance.isMissionBlocked(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_)) {    
                reqSlotContainer_.StatusIcon.sprite = _WarningStatusSprite;
                reqSlotContainer_.StatusIcon.color = Color.red;
                
                this.mCurrentRequiredResult = MissionCondition.HARD;
                reqSlotContainer_.AmtText.color = mRequiredTextHardColor;
                
            }
            else {
                reqSlotContainer_.StatusIcon.sprite = _WarningStatusSprite;
                reqSlotContainer_.StatusIcon.color = Color.yellow;
                
                // HARD from an earlier slot is never lowered to SOFT, and in that case this slot's
                // amount text color is left unchanged.
                if (this.mCurrentRequiredResult != MissionCondition.HARD)
                {
                    this.mCurrentRequiredResult = MissionCondition.SOFT;
                    reqSlotContainer_.AmtText.color = mRequiredTextNormalColor;
                }
                
            }
        }
        

        
    }
    
    
    /// <summary>
    /// Ordered by severity: NORMAL when all requirements are met, SOFT for a shortfall that does
    /// not block, and HARD for a blocking shortfall or a wrong role.
    /// </summary>
    public enum MissionCondition {
        NORMAL = 0,
        SOFT,
        HARD
    }
}
