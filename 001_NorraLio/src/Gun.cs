/*
 * Builds a pool of eight BulletTrail clones under this transform in Start and fires them in
 * rotation at a target. It plays a pistol sound on each shot.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gun : MonoBehaviour 
{
    [SerializeField]
    private GameObject              _Bullet;

    private int mIndex;
    private CrowdAI mCrowdAI;

    List<BulletTrail> bullets = new List<BulletTrail>();
    int mNumber = 8;

    void Start()
    {
        mCrowdAI = GetComponentInParent<CrowdAI>();

        for(int i = 0; i < mNumber; i++)
        {
            // Each pass clones the object held in _Bullet and stores the clone back, so later
            // passes clone the previous clone.
            _Bullet = Instantiate(_Bullet, _Bullet.transform.position, Quaternion.identity) as GameObject;
            _Bullet.transform.parent = transform;

            // This offset is what BulletTrail saves and restores after each flight.
            _Bullet.transform.localPosition = new Vector3(0.06f, 0.08f, 0);

            bullets.Add(_Bullet.GetComponent<BulletTrail>());

            _Bullet.SetActive(false);
        }
    } 

    public void FireBullet(GameObject target_)
    {

        bullets[mIndex].gameObject.SetActive(true);
        bullets[mIndex].Fire(mCrowdAI, target_);

        // Round-robin: after index 7 the next shot uses 0 again, even if that bullet is still in
        // flight.
        if (mIndex < bullets.Count - 1)
        {
            mIndex++;
        }
        
        else
        {
            mIndex = 0;
        }

        SoundManager.Instance.PlaySFXSound(SoundManager.SFX.SHOOT_PISTOL,false,Random.Range(0.15f,0.3f));
    }
}
