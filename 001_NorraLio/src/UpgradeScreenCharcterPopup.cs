/*
 * Shows the character image recommended for the current chapter mission. On Start it disables the
 * cancel button when ChapterDBManager.ISFTUE returns true, then asks ChapterDBManager for the
 * recommended role and takes that role's sprite from a serialized list.
 */
using System.Collections.Generic;
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeScreenCharcterPopup : Popup
{
	[SerializeField]
	private Image _CharacterImage;

    [SerializeField]
	private Image _CancelButton;

    [SerializeField]
    private List<MissionSelectionRequired.RoleIconImageContainer> _RoleIconImageContainerList = new List<MissionSelectionRequired.RoleIconImageContainer>();

    // Use this for initialization
    void Start()
    {
        if (ChapterDBManager.Instance.ISFTUE())
        {
            _CancelButton.GetComponent<Button>().interactable = false;
        }
        UpdateCharacterImage();
    }
	private void UpdateCharacterImage()
    {
        CharDBManager.Roles recommendedCharacter = ChapterDBManager.Instance.getCharCondition(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);
        // Find takes the first container whose RoleType matches. With no match it returns null,
        // and reading MainSprite then throws.
        _CharacterImage.sprite = _RoleIconImageContainerList.Find(obj => obj.RoleType == recommendedCharacter).MainSprite;
    }
}
