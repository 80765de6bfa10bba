/*
 * Plays one THREEDSOUND clip from SoundManager's list on this object's own AudioSource as fully
 * positional sound, routed to the ThreeDSound mixer group.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ThreeDSoundHandler : MonoBehaviour {

    [SerializeField]
    SoundManager.THREEDSOUND _MainSoundName;
    AudioSource mAudioSource;

    /// <summary>
    /// Runs before Start, so a SoundManager must already be in the scene; a spatialBlend of 1 lets
    /// distance and direction fully shape the sound.
    /// </summary>
    void Awake() {
        mAudioSource = GetComponent<AudioSource>();
        mAudioSource.spatialBlend = 1.0f;
        mAudioSource.outputAudioMixerGroup = SoundManager.Instance.GetAudiioMixerGroup(SoundManager.AudioMixerGroupType.ThreeDSound);
    }

    // Use this for initialization
    void Start()
    {
        // Until this runs, the source keeps its own clip.
        SetClip(_MainSoundName);
    }

    public void PlaySound(bool loop_, float vol_ = 1) {
        mAudioSource.loop = loop_;
        mAudioSource.volume = vol_;
        mAudioSource.Play();
    }

    public void SetClip(SoundManager.THREEDSOUND threeDSound_) {
        mAudioSource.clip = SoundManager.Instance.GetThreeDSoundAudioClip(threeDSound_);
    }

    public void StopSound() {
        mAudioSource.Stop();
    }
}
