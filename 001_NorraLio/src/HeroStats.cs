/*
 * Holds a hero's six weapon stats as serialized floats with public accessors. UpdateStat
 * overwrites all six with the database values for the current role and sub-role. With no database
 * instance, the inspector values stay in place.
 */
using UnityEngine;

public class HeroStats : MonoBehaviour 
{
    [SerializeField]
    private float mPower;
    [SerializeField]
    private float mRange;
    [SerializeField]
    private float mZoom;
    [SerializeField]
    private float mStability;
    [SerializeField]
    private float mClipSize;
    [SerializeField]
    private float mMelee;

    public float Power{get{return mPower;} set{mPower = value;}}
    public float Range{get{return mRange;} set{mRange = value;}}
    public float Zoom{get{return mZoom;} set{mZoom = value;}}
    public float Stability{get{return mStability;} set{mStability = value;}}
    public float ClipSize{get{return mClipSize;} set{mClipSize = value;}}
    public float Melee{get{return mMelee;} set{mMelee = value;}}

    public void UpdateStat()
    {
        // All six getters take the same role and sub-role pair, so the stats follow the database's
        // selection at the moment of the call.
        if(CharDBManager.Instance != null)
        {
            mPower = CharDBManager.Instance.getGunPower(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
            mRange = CharDBManager.Instance.getGunRange(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
            mZoom = CharDBManager.Instance.getGunZoom(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
            mStability = CharDBManager.Instance.getGunStability(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
            mClipSize = CharDBManager.Instance.getGunClipSize(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
            mMelee = CharDBManager.Instance.getGunMeleePower(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
        }
    }
}
