using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sound and settings: UIOption storing the choices, SoundManager setting the mixer from them.</summary>
    public class SettingsTests : Scene
    {
        /// <summary>The StartUp scene's SoundManager: a source for effects and one for UI sounds, the mixer with every group, and a clip for each effect and the popup sound.</summary>
        internal static SoundManager Sound(AudioMixer mixer = null)
        {
            SoundManager sound = Add<SoundManager>();
            Set(sound, "_MasterMixer", mixer ?? new AudioMixer());
            Set(sound, "_No_Sfx_AudioSource_Pool", 1);
            Set(sound, "_No_UISound_AudioSource_Pool", 1);
            List<SoundManager.AudioMixerGroupContainer> groups = new List<SoundManager.AudioMixerGroupContainer>();
            foreach (SoundManager.AudioMixerGroupType type in Enum.GetValues(typeof(SoundManager.AudioMixerGroupType)))
                groups.Add(new SoundManager.AudioMixerGroupContainer(new AudioMixerGroup(), type));
            Set(sound, "_AudioMixerContainer", groups);
            List<SoundManager.SoundContainer_SFX> effects = new List<SoundManager.SoundContainer_SFX>();
            foreach (SoundManager.SFX effect in Enum.GetValues(typeof(SoundManager.SFX)))
                effects.Add(new SoundManager.SoundContainer_SFX(effect, new AudioClip { length = 3f }));
            Set(sound, "_SfxSoundContainerList", effects);
            Set(sound, "_UISoundSoundContainerList", new List<SoundManager.SoundContainer_UISOUND> { new SoundManager.SoundContainer_UISOUND(SoundManager.UISOUND.POPUP, new AudioClip()) });
            return sound;
        }

        [Fact]
        public void MusicOffIsStoredAndMutesOnlyTheMusic()
        {
            AudioMixer mixer = new AudioMixer();
            Sound(mixer);
            Add<CommonAnalyticAdapter>();
            Engine.Frame();
            Assert.True(mixer.GetFloat("musicVol", out float music) && music == 0f);

            Add<UIOption>().MusicValue(false);

            Assert.Equal(0, SavedData.GetData(SavedData.INT_PREF.PREF_ISMUSIC));
            Assert.True(mixer.GetFloat("musicVol", out music) && music == -80f);
            Assert.True(mixer.GetFloat("audioVol", out float effects) && effects == 0f);
        }
    }
}
