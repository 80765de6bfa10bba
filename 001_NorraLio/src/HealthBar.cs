/*
 * Keeps a bar in step with the parent Human's health. Both renderers stay hidden until health
 * first drops below the AttributeConfig maximum. The child's x scale then follows health as a 0–1
 * fraction, and the bar deactivates at zero.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
	AttributeConfig mAttributeConfig;
	Human mHuman;
	float mHealth = 0f;
	Transform bar;
	Renderer healthBar;
	Renderer barr;
	bool mOnce = false;
	float mTempHealth = 9.0202f;

	// Use this for initialization
	void Awake () {
		mAttributeConfig = GetComponentInParent<AttributeConfig> ();
		mHuman = GetComponentInParent<Human> ();
		bar = transform.GetChild (0).transform;
		healthBar = GetComponent<Renderer> ();
		barr = bar.GetComponent<Renderer> ();
		healthBar.enabled = false;
		barr.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(mHuman.Health < mAttributeConfig.Health && !mOnce)
		{
			mOnce = true;
			healthBar.enabled = true;
			barr.enabled = true;
		}
		// Rescales only when health differs from the last value seen.
		if(mTempHealth != mHuman.Health)
		{
			// With a maximum of 100 and health of 25, this gives 0.25, so the bar is drawn at a
			// quarter width. Below 0 it clamps to 0.
			mHealth = Mathf.InverseLerp (0, mAttributeConfig.Health, mHuman.Health);
			mTempHealth = mHuman.Health;
			bar.localScale = new Vector3(mHealth, bar.localScale.y, bar.localScale.z);
			if(mHealth <= 0f)
			{
				gameObject.SetActive (false);
			}
		}
	}
}
