/*
 * Checks that turning music off through UIOption saves the choice and changes only the music
 * volume on SoundManager's mixer. The mixer is read by reflection from SoundManager's private
 * _MasterMixer field, so the test sees the same instance the manager writes to.
 */
using System.Reflection;
using UnityEngine.Audio;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sound and settings: UIOption storing the choices, SoundManager setting the mixer from them.</summary>
    public class SettingsTests : Scene
    {
        [Fact]
        public void MusicOffIsStoredAndMutesOnlyTheMusic()
        {
            SoundManager sound = FromStart<SoundManager>();
            AudioMixer mixer = (AudioMixer)typeof(SoundManager).GetField("_MasterMixer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sound);
            Add<CommonAnalyticAdapter>();
            Engine.Frame();
            Assert.True(mixer.GetFloat("musicVol", out float music) && music == 0f);

            Add<UIOption>().MusicValue(false);

            Assert.Equal(0, SavedData.GetData(SavedData.INT_PREF.PREF_ISMUSIC));
            // Music falls from 0 to -80 while the effects volume stays at 0, so only one exposed
            // parameter changed.
            Assert.True(mixer.GetFloat("musicVol", out music) && music == -80f);
            Assert.True(mixer.GetFloat("audioVol", out float effects) && effects == 0f);
        }
    }
}
