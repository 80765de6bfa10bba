/*
 * Pools copies of a particle prefab under this object and plays them in turn when either static
 * event names this locator's Location. Awake builds the pool, OnEnable and OnDisable attach and
 * detach the two handlers, and both handlers share the same filtering and round-robin playback
 * through mTempCount. When _GetSource is set, the event's source must also be this object or one
 * of its parents.
 */
using UnityEngine;
using System.Collections.Generic;

public class Locator : MonoBehaviour {
    public delegate void ParticleEffects (Location location_, GameObject source_);
    /// <summary>
    /// Static, so one raise reaches every enabled Locator; each decides from location_ and source_
    /// whether to play.
    /// </summary>
    public static ParticleEffects OnParticleEffectsEvent;
        
    public delegate void ParticleEffectAtPoint (Location location_, GameObject source_, Vector3 position_);
    public static ParticleEffectAtPoint OnParticleEffectAtPointEvent;
    
    [SerializeField]
    private Location _ThisLocation;
    [SerializeField]
    private GameObject _Particle;
    [SerializeField]
    private int _TotalParticle = 3;
    [SerializeField]
    private bool _Loop;
    [SerializeField]
    private bool _PlayOnAwake;
    [SerializeField]
    private bool _GetSource;

    List<ParticleSystem> mParticleSystems = new List<ParticleSystem>();
    List <ParticleEffect> mParticleEffects = new List<ParticleEffect>();

    /// <summary>
    /// Index of the next pooled copy to play; it wraps to 0 after the last, e.g. 0, 1, 2, 0 with
    /// three copies.
    /// </summary>
    private int mTempCount;
    private bool mIsGraphicsQualityHigh = true;

    public void Awake () {
        // Read once here; effects only play at quality level 2, and later quality changes are not
        // picked up.
        mIsGraphicsQualityHigh = QualitySettings.GetQualityLevel() == 2;
        if (_Particle == null) {
            return;
        }
        
        // Each copy sits inactive at this object's local origin until a handler activates it.
        for (int i = 0; i < _TotalParticle; i++) {
            GameObject newOb = Instantiate(_Particle, Vector3.zero, Quaternion.identity) as GameObject;
            newOb.transform.parent = transform;
            newOb.transform.localPosition = Vector3.zero;
            newOb.transform.localRotation = Quaternion.identity;
            
            ParticleSystem[] pSystems = newOb.GetComponentsInChildren<ParticleSystem> ();
            foreach (ParticleSystem p in pSystems) {
                p.loop = _Loop;
                p.playOnAwake = _PlayOnAwake;
            }
            
            mParticleEffects.Add(newOb.AddComponent<ParticleEffect> ());
            newOb.SetActive(false);
            
            // Index i in this list and in mParticleEffects refer to the same copy, which the
            // handlers rely on.
            mParticleSystems.Add(newOb.GetComponent<ParticleSystem> ());
        }
    }

    public void Start () {

    }

    public void OnEnable () {
        // Detached in OnDisable, so inactive locators ignore events and the static delegates drop
        // their reference.
        OnParticleEffectsEvent += ShowParticle;
        OnParticleEffectAtPointEvent += ShowParticleAtPoint;
    }

    public void OnDisable () {
        OnParticleEffectsEvent -= ShowParticle;
        OnParticleEffectAtPointEvent -= ShowParticleAtPoint;
    }

    void ShowParticle (Location location_, GameObject source_) {

        if (!mIsGraphicsQualityHigh) {
            return;
        }

        // GetComponentsInParent includes this object's own transform as well as every ancestor.
        Transform [] transforms = GetComponentsInParent<Transform> ();
        bool isShow = false;
        if (_GetSource) {
            if (!isShow) {
                for (int i = 0; i < transforms.Length; i++) {
                    if (transforms [i].gameObject == source_) {
                        isShow = true;
                    }
                }
            }
        }
        if (!_GetSource) {
            isShow = true;
        }

        if (isShow && location_ == _ThisLocation) {

            mParticleSystems [mTempCount].gameObject.SetActive (true);

            mParticleSystems [mTempCount].Play (true);
            if (!_Loop) {
                // Non-looping copies deactivate themselves once the root system's duration has
                // elapsed.
                mParticleEffects [mTempCount].Disable (mParticleSystems [mTempCount].duration);
            }

            mTempCount++;
            if (mTempCount == mParticleSystems.Count) {
                mTempCount = 0;
            }
        }
    }

    void ShowParticleAtPoint (Location location_, GameObject source_, Vector3 position_) {

        if (!mIsGraphicsQualityHigh) {
            return;
        }

        // Moving the locator also moves its child copies, including ones still playing.
        gameObject.transform.position = position_;
        Transform [] transforms = GetComponentsInParent<Transform> ();
        bool isShow = false;
        if (_GetSource) {
            if (!isShow) {
                for (int i = 0; i < transforms.Length; i++) {
                    if (transforms [i].gameObject == source_) {
                        isShow = true;
                    }
                }
            }
        }
        if (!_GetSource) {
            isShow = true;
        }

        if (isShow && location_ == _ThisLocation) {
            
            mParticleSystems [mTempCount].gameObject.SetActive (true);
            
            mParticleSystems [mTempCount].Play (true);
            if (!_Loop) {
                mParticleEffects [mTempCount].Disable (mParticleSystems [mTempCount].duration);
            }
            
            mTempCount++;
            if (mTempCount == mParticleSystems.Count) {
                mTempCount = 0;
            }
        }
    }
}
