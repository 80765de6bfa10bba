/*
 * Turns animation event strings into sound effects: cbSFXEventReceiver parses the string into
 * SFXEventName and plays the matching SoundManager clip. The melee-random and melee-special events
 * pick a clip at random, and footsteps are skipped while HeroAnimData reports the aim state.
 */
using UnityEngine;

public class SFXEventReceiver : MonoBehaviour
{
    #region Enum
    /// <summary>
    /// The event strings must match these member names exactly, since they are parsed by name.
    /// </summary>
    public enum SFXEventName
    {
        FOOTSTEP,
        MELEEPUNGI,
        MELEELIFTING,
        RELOADING_1,
        MELEERANDOM,
        MELEESPECIAL,
        LANDING,
        RELOADING_2,
        LAND_1,
        JUMP_1,
        LAND_2,
        JUMP_2,
        LAND_3,
        JUMP_3,
    }
    #endregion

    #region variables
    private SoundManager.SFX[] mMeleeRandomList = new SoundManager.SFX[] { SoundManager.SFX.MELEERANDOM01, 
                                                                           SoundManager.SFX.MELEERANDOM02, 
                                                                           SoundManager.SFX.MELEERANDOM03 };

    /// <summary>
    /// Candidate clips for MELEESPECIAL, one picked per event.
    /// </summary>
    private SoundManager.SFX[] mMeleeSpecialList = new SoundManager.SFX[] { SoundManager.SFX.MELEESPECIAL01, 
                                                                            SoundManager.SFX.MELEESPECIAL02 };
    #endregion

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void cbSFXEventReceiver(string sfxeventName_)
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException for a name not in
        // SFXEventName, so a misspelt event string fails before any sound plays.
        SFXEventName name = (SFXEventName)System.Enum.Parse(typeof(SFXEventName), sfxeventName_);

        SoundManager.SFX currSFX, currSFX1;
        // LANDING has no case here, so that event plays nothing.
        switch (name)
        {
            case SFXEventName.FOOTSTEP:
                if (!HeroAnimData.IsInAimState())
                    SoundManager.Instance.PlaySFXSound(SoundManager.SFX.FOOTSTEP, false, 0.5f);
                break;
            case SFXEventName.MELEELIFTING:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.MELEELIFTING, false, 1f);
                break;
            case SFXEventName.MELEEPUNGI:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.MELEEPUNGI, false, 0.3f);
                break;
            case SFXEventName.RELOADING_1:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.RELOADING_1, false, 0.5f);
                break;
            case SFXEventName.RELOADING_2:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.RELOADING_2, false, 0.5f);
                break;

            case SFXEventName.MELEERANDOM:
                // Random.Range with int arguments excludes the upper bound, so with three entries
                // the index is 0, 1 or 2 and every clip can be chosen.
                currSFX = mMeleeRandomList[Random.Range(0, mMeleeRandomList.Length)];
                SoundManager.Instance.PlaySFXSound(currSFX, false, 1f);
                break;

            case SFXEventName.MELEESPECIAL:
                currSFX1 = mMeleeSpecialList[Random.Range(0, mMeleeSpecialList.Length)];
                SoundManager.Instance.PlaySFXSound(currSFX1, false, 1f);
                break;

            case SFXEventName.JUMP_1:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.JUMP01, false, 0.5f);
                break;
            case SFXEventName.LAND_1:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.LAND02, false, 0.5f);
                break;
            case SFXEventName.JUMP_2:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.JUMP02, false, 0.5f);
                break;
            case SFXEventName.LAND_2:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.LAND02, false, 0.5f);
                break;
            case SFXEventName.JUMP_3:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.JUMP03, false, 0.5f);
                break;
            case SFXEventName.LAND_3:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.LAND03, false, 0.5f);
                break;


        }
    }
}
