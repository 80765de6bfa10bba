/*
 * Flies a bullet from a start point to a target point on unscaled time along a speed curve, with a
 * WinCamHandler camera following it. SetTargetPoint places and shows the bullet and starts that
 * camera, and Activate, invoked half a second later, lets Update begin moving it. On arrival
 * Update switches the hero to melee and raises OnBulletReached, whose own handler plays the impact
 * effect, hides the bullet mesh and notifies the target Human.
 */
using UnityEngine;

public class BulletTravel : MonoBehaviour 
{
    #region delegate
    public delegate void BulletReachedDelegate();
    /// <summary>
    /// Raised in Update without a null check; while this component is enabled its own handler keeps
    /// the delegate non-null.
    /// </summary>
    public BulletReachedDelegate OnBulletReached;
    #endregion

    #region variables

    [SerializeField]
    GameObject mBulletGO;
    
    [SerializeField]
    float _duration = 2;

    [SerializeField]
    private AnimationCurve _BulletTravelSpeedCurve;

    WinCamHandler mBulletCam;

    Vector3 startPos;
    float time;
    Human mTargetHuman;
    Vector3 mTargetDestinationPoint;
    bool mUpdateBulletPosition;
    #endregion

    #region properties

    public WinCamHandler BulletCam 
    {
        get { return mBulletCam; }
    }
    #endregion

    #region unity functions
	void OnEnable()
    {
        OnBulletReached += cbBulletReachedEventReceiver;
    }

    private void OnDisable()
    {
        OnBulletReached -= cbBulletReachedEventReceiver;   
    }

	// Use this for initialization
	void Start () 
    {
        mBulletGO.SetActive(false);
        mBulletCam = GameObject.FindObjectOfType<WinCamHandler>();
	}


	// Update is called once per frame
	void Update () 
    {
	    if(mUpdateBulletPosition)
        {
            transform.LookAt(mTargetDestinationPoint);
            time += Time.unscaledDeltaTime;
            // With _duration 2, after 1 second of unscaled time the curve is sampled at 0.5, and
            // its output is the blend from start to target; unscaled time keeps the flight going
            // whatever Time.timeScale is.
            transform.position = Vector3.Lerp(startPos, mTargetDestinationPoint, _BulletTravelSpeedCurve.Evaluate(time/_duration));
            // The curve has to bring the bullet within 0.1 units of the target, or arrival never
            // fires.
            if (Vector3.Distance(transform.position, mTargetDestinationPoint) < 0.1f)
            {
                mUpdateBulletPosition = false;
				FpsHandler.Instance.Hero.cbUmbrellaMenuEventReceiver(HeroScript.WeaponType.Melee, null);
                OnBulletReached();
            }
        }
	}
    #endregion

    #region functions
    public void SetTargetPoint(Vector3 startPoint_, Vector3 endPoint_, Human humanTarget_, Quaternion rotation_)
    {
        gameObject.SetActive(true);
        mBulletGO.SetActive(true);

        mTargetHuman = humanTarget_;
        mTargetDestinationPoint = endPoint_;
        gameObject.transform.position = startPoint_;
        transform.rotation = rotation_;
        startPos = startPoint_;

        // mBulletCam is found in Start, so Start must have run before this is called.
        mBulletCam.Activate(transform, WinCamHandler.WinType.GunShoot);
        Invoke("Activate", 0.5f);
    }

    public void Activate()
    {
        SoundManager.Instance.StopAllAudio();
        SoundManager.Instance.PlaySFXSound(SoundManager.SFX.BULLET_TRAIL, false);
        mUpdateBulletPosition = true;
    }
    #endregion

    #region cb functions
    public void cbBulletReachedEventReceiver()
    {
        Locator.OnParticleEffectsEvent(Location.BulletImpact, gameObject);
        mBulletGO.SetActive(false);
        mTargetHuman.BulletReached();
        Debug.Log("Bullet Reached");
    }

    #endregion
}
