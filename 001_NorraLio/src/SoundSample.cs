/*
 * Test behaviour for mixer effects: while withMixer is set, it raises the exposed
 * BgMusicFilterValue parameter by 800 per second up to 22000. It also tracks whether the left
 * mouse button is held, and has two helpers that play a gunshot clip.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundSample : MonoBehaviour
{

	private static SoundSample sInstance;

	public AudioSource	GuShotShotAudioSource;
	public AudioMixer 	masterMixer;

	public AudioMixerGroup gunshotGroup;

	public bool 	withMixer;
	bool	mouseDown			= false;

	float	lowPassFilterValue	=	0;
	float	timeBeetweenShoot	= 0.4f;

	public static SoundSample SharedInstance
	{
		get 
		{
			if (sInstance == null)
			{
				sInstance = FindObjectOfType<SoundSample>();
			}

			return sInstance;
		}
	}
		


	void Update (){

		if (Input.GetMouseButtonDown (0)) {
			mouseDown	=	true;
		}

		if (mouseDown) {
			
			float	time	= Time.time;
			time		=	time +	timeBeetweenShoot;
			if (time < Time.time) {
				
			}
		}

		if(Input.GetMouseButtonUp(0)){
			mouseDown	=	false;
		}

		if (withMixer) {

			if (lowPassFilterValue < 22000) {

				// Starting from 0, the ramp takes 27.5 seconds, and its last frame can step past
				// 22000.
				lowPassFilterValue = lowPassFilterValue + Time.deltaTime * 800;
				masterMixer.SetFloat ("BgMusicFilterValue", lowPassFilterValue);
			}

		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			

		}

	}

	/// <summary>
	/// Each call adds a fresh AudioSource routed to gunshotGroup, so shots can overlap instead of
	/// restarting one source.
	/// </summary>
	void PlayFireSoundWithAddComponenet ()
	{
		
		AudioSource addAudioSrc = this.gameObject.AddComponent<AudioSource>();
		addAudioSrc.clip = GuShotShotAudioSource.clip;
		addAudioSrc.outputAudioMixerGroup = gunshotGroup;
		addAudioSrc.playOnAwake  = false;
		addAudioSrc.Play();
	}

	void PlayFireSound ()
	{
		GuShotShotAudioSource.Play();
	}
}
