/*
 * Builds the recommended-stats panel for the current mission. Awake disables cancel when ISFTUE
 * returns true and calls LoadSlot, which asks ChapterDBManager how many recommendations the
 * mission has. LoadSlot then clones one slot prefab per recommendation under _RecommendedPaent and
 * records each slot's text and image parts in a RequiredSlotDataContainerPopup. A second pass
 * titles each slot, sets its icon and calls UpgradeIndividualSlotData, which compares the
 * character's current value from CharDBManager with the required value and styles the slot with
 * one of three color sets. Slot objects and their containers share one index per recommendation.
 */
using System.Collections.Generic;
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeScreenPopUp : Popup
{
	[SerializeField]
	private GameObject _RecommendedPaent;

	[SerializeField]
	private GameObject StatIconPrefab;

	[SerializeField]
    private Sprite _ArrowStatusSprite;
    [SerializeField]
    private Sprite _WarningStatusSprite;
    [SerializeField]
    private Button _CancelButton;
	/// <summary>
	/// Serializable holder for a slot's main icon, status icon, title text and amount text; its
	/// properties read and replace those references.
	/// </summary>
	[System.Serializable]
    public class RequiredSlotDataContainer
    {
        [SerializeField]
        private Image mMainIcon;
        [SerializeField]
        private Image mStatusIcon;
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mAmtText;

        public RequiredSlotDataContainer(Image mainIconImage_, Image statusIconImage_, Text titleText_, Text amtText_)
        {
            mMainIcon = mainIconImage_;
            mStatusIcon = statusIconImage_;
            mTitleText = titleText_;
            mAmtText = amtText_;
        }
        public Image MainIcon
        {
            get
            {
                return mMainIcon;
            }
            set
            {
                mMainIcon = value;
            }
        }
        public Image StatusIcon
        {
            get
            {
                return mStatusIcon;
            }
            set
            {
                mStatusIcon = value;
            }
        }
        public Text TitleText
        {
            get
            {
                return mTitleText;
            }
            set
            {
                mTitleText = value;
            }
        }
        public Text AmtText
        {
            get
            {
                return mAmtText;
            }
            set
            {
                mAmtText = value;
            }
        }
    }

    /// <summary>
    /// Per-slot references that LoadSlot fills from a cloned prefab. The properties hand out the
    /// components themselves, so setting .text or .color through them changes the slot on screen.
    /// </summary>
    [System.Serializable]
    public class RequiredSlotDataContainerPopup
    {

        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mCurrentAmtText;
        [SerializeField]
        private Image mMainIcon;
        [SerializeField]
        private Image mStatusIcon;
        [SerializeField]
        private Image mRequiredAmtBG;
        [SerializeField]
        private Text mRequiredAmtText;
        public RequiredSlotDataContainerPopup(Text titleText_, Text currAmtText_, Image mainIconImage_, Image statusIconImage_,  Image reqAmtBg_, Text reqAmtText_)
        {
            mTitleText = titleText_;
            mCurrentAmtText = currAmtText_;
            mMainIcon = mainIconImage_;
            mStatusIcon = statusIconImage_;
            mRequiredAmtBG = reqAmtBg_;
            mRequiredAmtText = reqAmtText_;
        }
        public Text TitleText
        {
            get
            {
                return mTitleText;
            }
            set
            {
                mTitleText = value;
            }
        }
        public Text CurrentAmtText
        {
            get
            {
                return mCurrentAmtText;
            }
            set
            {
                mCurrentAmtText = value;
            }
        }
        public Image MainIcon
        {
            get
            {
                return mMainIcon;
            }
            set
            {
                mMainIcon = value;
            }
        }
        public Image StatusIcon
        {
            get
            {
                return mStatusIcon;
            }
            set
            {
                mStatusIcon = value;
            }
        }
        public Image RequiredAmtBG
        {
            get
            {
                return mRequiredAmtBG;
            }
            set
            {
                mRequiredAmtBG = value;
            }
        }
        public Text RequiredAmtText
        {
            get
            {
                return mRequiredAmtText;
            }
            set
            {
                mRequiredAmtText = value;
            }
        }
    }
    /// <summary>
    /// LoadSlot appends to this list and then reads entries 0 to count - 1. The list must therefore
    /// hold no inspector entries before Awake, or those indexes would point at them rather than at
    /// the new slots.
    /// </summary>
    [SerializeField]
    List<RequiredSlotDataContainerPopup> mRequiredSlotDataContainerList = new List<RequiredSlotDataContainerPopup>();

    /// <summary>
    /// Looked up by StatsType in LoadSlot. Each stat a mission can recommend needs an entry, or the
    /// lookup yields null and reading MainSprite throws.
    /// </summary>
    [SerializeField]
    private List<MissionSelectionRequired.StasIconImageContainer> _StasIconImageContainerList = new List<MissionSelectionRequired.StasIconImageContainer>();

    /// <summary>
    /// Indexed by the stat's integer value, so the entry order must follow CharDBManager.Stats. For
    /// example, a stat whose value is 2 is titled with the third entry, ZOOM by default. An
    /// inspector value replaces these defaults.
    /// </summary>
    [SerializeField]
    private List<string> _StatsNameList = new List<string>() { "POWER", "RANGE", "ZOOM", "STABILITY", "CLIPSIZE", "MELEE" };

    private List<GameObject> mSlotObjectList = new List<GameObject>();

    /// <summary>
    /// Background colors for the required-amount box. Normal is used when the current value meets
    /// the requirement, Hard when it falls short and isMissionBlocked is true, and Soft when it
    /// falls short otherwise.
    /// </summary>
    Color32 mRequiredImageNormalColor = new Color32(27, 62, 20, 255);
    Color32 mRequiredImageSoftColor = new Color32(72, 66, 18, 255);
    Color32 mRequiredImageHardColor = new Color32(61, 34, 31, 255);

    /// <summary>
    /// Text colors for the same three cases, applied together with the matching background.
    /// </summary>
    Color32 mRequiredTextNormalColor = new Color32(22, 217, 2, 255);
    Color32 mRequiredTextSoftColor = new Color32(253, 228, 1, 255);
    Color32 mRequiredTextHardColor = new Color32(202, 196, 170, 255);
    // Use this for initialization
    void Awake()
    {
        // Awake runs as soon as the active popup object is created, so the slots exist before its
        // first frame.
        if (ChapterDBManager.Instance.ISFTUE())
        {
            _CancelButton.interactable = false;
        }
        LoadSlot();
    }

    void LoadSlot()
    {
        int count = ChapterDBManager.Instance.noOfRecommendationsPerMission(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);
		// The parent width grows by 160 per recommendation plus one extra step, so 3
		// recommendations give 640, and the height is kept.
		_RecommendedPaent.GetComponent<RectTransform>().sizeDelta = new Vector2(160 * (count + 1), _RecommendedPaent.GetComponent<RectTransform>().sizeDelta.y);  
        for (int i = 0; i < count; i++)
        {
            // The prefab's local position, rotation and scale are captured here so they can be
            // applied to each clone after it is parented.
            Vector3 locPos = StatIconPrefab.GetComponent<RectTransform>().localPosition;
            Quaternion locRot = StatIconPrefab.GetComponent<RectTransform>().localRotation;
            Vector3 locScl = StatIconPrefab.GetComponent<RectTransform>().localScale;

            GameObject slotObject = Instantiate(StatIconPrefab, StatIconPrefab.transform.position, Quaternion.identity) as GameObject;
            // Assigning parent keeps the clone's world pose, so the captured local values are set
            // afterwards to place it under the parent with the prefab's local offset.
            slotObject.transform.parent = _RecommendedPaent.transform;
            slotObject.GetComponent<RectTransform>().localPosition = locPos;
            slotObject.GetComponent<RectTransform>().localRotation = locRot;
            slotObject.GetComponent<RectTransform>().localScale = locScl;
            // Slot names are one-based: i = 0 gives Slot_1.
            slotObject.name = "Slot_"+(i+1);

            mSlotObjectList.Add(slotObject);

            // These child paths must exist in the prefab exactly as written, because a missing
            // name makes Find return null and the chained call throw. The status icon is looked up
            // under the main icon, not under the slot root.
            Text titleText = slotObject.transform.Find("Text_Heading_Parent_1").transform.Find("Text_Heading").GetComponent<Text>();
            Text currentAmtText = slotObject.transform.Find("Text_Amount_Curent_Parent_2").transform.Find("Text_Amount").GetComponent<Text>();
            Image mainIcon = slotObject.transform.Find("Stat_Icon_Parent_3").transform.Find("Stat_Icon").GetComponent<Image>();
			Image statusIcon = mainIcon.gameObject.transform.Find("Stat_Status_Icon_Bg").transform.Find("Stat_Status_Icon").GetComponent<Image>();
            Image reqAmtBG = slotObject.transform.Find("Text_Amount_Required_Parent_4").GetComponent<Image>();
            Text requiredAmtText = slotObject.transform.Find("Text_Amount_Required_Parent_4").transform.Find("Text_Amount").GetComponent<Text>();

            // Added in the same order as the clones, so container i belongs to the slot named
            // Slot_(i+1).
            mRequiredSlotDataContainerList.Add(new RequiredSlotDataContainerPopup(titleText, currentAmtText, mainIcon, statusIcon, reqAmtBG, requiredAmtText));

        }

        // The second pass fills the slots once all of them exist. statType is the stat id that
        // ChapterDBManager gives for recommendation i, cast to CharDBManager.Stats.
        for (int i = 0; i < count; i++)
        {
            CharDBManager.Stats statType = (CharDBManager.Stats)ChapterDBManager.Instance.getRecommendationElement(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, i);

            mRequiredSlotDataContainerList[i].TitleText.text = _StatsNameList[(int)statType];

			mRequiredSlotDataContainerList[i].MainIcon.sprite = _StasIconImageContainerList.Find(obj => obj.StatsType == statType).MainSprite;

			// Passes i as the recommendation number, so the required value and the block check
			// read the same recommendation as statType.
			UpgradeIndividualSlotData(mRequiredSlotDataContainerList[i], statType, i);
        }
    }

    /// <summary>
    /// Reads the character's current value for the stat, using the current role and sub-role, and
    /// the mission's required value for recommendation recommndno_. It writes both into the slot,
    /// then styles the slot by comparing them. A stat outside the six cases leaves both values at
    /// -1 and the texts untouched; -1 &gt;= -1 then takes the met branch.
    /// </summary>
    void UpgradeIndividualSlotData(RequiredSlotDataContainerPopup reqSlotContainer_, CharDBManager.Stats statsType_, int recommndno_)
    {
        float currAmt = -1;
        float reqAmt = -1;
        switch (statsType_)
        {
            case CharDBManager.Stats.GUN_POWER:
                currAmt = CharDBManager.Instance.getGunPower(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                reqAmt = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                reqSlotContainer_.CurrentAmtText.text = currAmt.ToString();
                reqSlotContainer_.RequiredAmtText.text = reqAmt.ToString();
                break;
            case CharDBManager.Stats.GUN_RANGE:
                currAmt = CharDBManager.Instance.getGunRange(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                reqAmt = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                reqSlotContainer_.CurrentAmtText.text = currAmt.ToString();
                reqSlotContainer_.RequiredAmtText.text = reqAmt.ToString();
                break;
            case CharDBManager.Stats.GUN_ZOOM:
                currAmt = CharDBManager.Instance.getGunZoom(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                reqAmt = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                // Zoom is shown scaled by 100, so 0.5 shows as 50, but the comparison below uses
                // the unscaled values.
                reqSlotContainer_.CurrentAmtText.text = (currAmt * 100).ToString();
                reqSlotContainer_.RequiredAmtText.text = (reqAmt * 100).ToString();
                break;
            case CharDBManager.Stats.GUN_STABILITY:
                currAmt = CharDBManager.Instance.getGunStability(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                reqAmt = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                reqSlotContainer_.CurrentAmtText.text = currAmt.ToString();
                reqSlotContainer_.RequiredAmtText.text = reqAmt.ToString();
                break;
            case CharDBManager.Stats.GUN_CLIPSIZE:
                currAmt = CharDBManager.Instance.getGunClipSize(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                reqAmt = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                reqSlotContainer_.CurrentAmtText.text = currAmt.ToString();
                reqSlotContainer_.RequiredAmtText.text = reqAmt.ToString();
                break;
            case CharDBManager.Stats.GUN_MELEE_POWER:
                currAmt = CharDBManager.Instance.getGunMeleePower(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                reqAmt = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                reqSlotContainer_.CurrentAmtText.text = currAmt.ToString();
                reqSlotContainer_.RequiredAmtText.text = reqAmt.ToString();
                break;
        }
        // The requirement is met when current >= required; for example, current 12 against
        // required 10 gives the arrow sprite in white with the Normal colors.
        if (currAmt >= reqAmt)
        {
            reqSlotContainer_.StatusIcon.sprite = _ArrowStatusSprite;
            reqSlotContainer_.StatusIcon.color = Color.white;
            reqSlotContainer_.RequiredAmtBG.color = mRequiredImageNormalColor;
            reqSlotContainer_.RequiredAmtText.color = mRequiredTextNormalColor;
        }
        else
        {
            // When the value falls short, isMissionBlocked for this recommendation decides the
            // style: red with the Hard colors if it is true, yellow with the Soft colors if not.
            // Both cases use the warning sprite.
            if (ChapterDBManager.Instance.isMissionBlocked(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission,recommndno_))
            {
                reqSlotContainer_.StatusIcon.sprite = _WarningStatusSprite;
                reqSlotContainer_.StatusIcon.color = Color.red;
                reqSlotContainer_.RequiredAmtBG.color = mRequiredImageHardColor;
                reqSlotContainer_.RequiredAmtText.color = mRequiredTextHardColor;
           }
            else
            {
                reqSlotContainer_.StatusIcon.sprite = _WarningStatusSprite;
                reqSlotContainer_.StatusIcon.color = Color.yellow;
                reqSlotContainer_.RequiredAmtBG.color = mRequiredImageSoftColor;
                reqSlotContainer_.RequiredAmtText.color = mRequiredTextSoftColor;
            }     
        }
    }   
}
