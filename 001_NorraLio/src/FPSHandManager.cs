/*
 * Spawns the selected hero's first-person hand prefab under this object at zero local offset, then
 * gives that prefab's avatar to this object's Animator so the animator drives the spawned rig.
 */
using UnityEngine;

public class FPSHandManager : MonoBehaviour 
{
    #region variables
    [SerializeField]
    private GameObject _TempHandPrefab;

	private GameObject mSKHandRef;
	private Animator mAnim;
    #endregion

	#region unity callbacks
	void Awake()
	{
		mAnim = GetComponent<Animator> ();
	}

	// Use this for initialization
	void Start()
	{
		LoadHand ();
	}

	#endregion

	#region user defined functions
	void LoadHand()
	{
		GameObject hand = GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().FPSHandPrefab;
		
		mSKHandRef = (GameObject)Instantiate (hand);
		mSKHandRef.transform.parent = transform;
		mSKHandRef.transform.localPosition = Vector3.zero;
		mSKHandRef.transform.localRotation = Quaternion.identity;
		mSKHandRef.transform.localScale = Vector3.one;

	
		// The prefab must carry FPSIndividualData; mAnim was cached in Awake.
		mAnim.avatar = mSKHandRef.GetComponent<FPSIndividualData>().GetAvatar ();
	
	}
	#endregion
}
