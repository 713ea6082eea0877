/*
 * These tests build the audio tree through World.AudioTree, which returns the music
 * SwitchComponent kept in m_music, then make an AudioManager and check the events it posts to the
 * Fabric EventManager. Posted reads those events back as strings. OnFinishPreSetup is called
 * before the music and mute checks; the last test shows that it applies the saved mutes.
 */
using System.Collections.Generic;
using System.Linq;
using Fabric;
using SolneDex.Bubble.Audio;
using UnityEngine;
using Xunit;

namespace SolneDex.Bubble.Tests
{
    public class AudioTests : World
    {
        readonly SwitchComponent m_music;
        readonly AudioManager m_audio;

        public AudioTests()
        {
            m_music = AudioTree();
            m_audio = Make<AudioManager>();
        }

        /// <summary>
        /// Events come back in posting order, so comparing arrays fixes both which events were
        /// posted and their order.
        /// </summary>
        static string[] Posted()
        {
            return EventManager.PostedEvents.Select(e => e.ToString()).ToArray();
        }

        [Fact]
        public void PlayMusicSwitchesTheTrackOnlyWhenAnotherIsOn()
        {
            m_audio.OnFinishPreSetup();
            m_audio.PlayMusic(MusicType.Level);
            // The repeated Level call posts nothing. The expected list holds one SetSwitch and one
            // PlaySound for the two Level calls, and GamePlay then only switches, with no new
            // PlaySound.
            m_audio.PlayMusic(MusicType.Level);
            Assert.True(m_music.IsPlaying());
            m_audio.PlayMusic(MusicType.GamePlay);

            // After the change the switch keeps playing, now through its Music_GamePlay child.
            Assert.Equal("Music_GamePlay", m_music._selectedComponent.name);
            Assert.True(m_music._selectedComponent.IsPlaying());
            Assert.Equal(new[] { "Music SetSwitch Music_Level", "Music PlaySound", "Music SetSwitch Music_GamePlay" }, Posted());
        }

        [Fact]
        public void PlaySoundPostsTheEventOfTheSound()
        {
            // The event is named after the SfxSoundType value; the GameObject argument leaves no
            // trace in the posted string.
            m_audio.PlaySound(SfxSoundType.Sfx_Lightning, new GameObject("Bubble"));
            Assert.Equal(new[] { "Sfx_Lightning PlaySound" }, Posted());
        }

        [Fact]
        public void SfxSoundEntityPostsItsSoundAndReturnsToThePoolAfterTwoSeconds()
        {
            var holder = new GameObject("Prefabs");
            holder.SetActive(false);
            var factory = Make<BubbleEntityFactory>("Factory");
            // The factory's private _prefabs list is replaced with one SfxSound prefab. The prefab
            // sits under the inactive holder, so it is not awake as a scene object.
            Set(factory, "_prefabs", new List<EntityBase> { Make<SfxSoundEntity>("SfxSound", holder.transform) });
            Make<MainAudioListener>("Listener").transform.position = new Vector3(0, 3, -10);

            var sound = factory.SpawnEntity<SfxSoundEntity>(EntityType.Type.SfxSound);
            // Moves the sound to the listener. Assert.Equal compares through Vector3.Equals, which
            // is exact per component and not the 1e-5 tolerance of ==.
            sound.SetPositionToAudioListener();
            sound.Play(SfxSoundType.Sfx_Shield_Break);
            Assert.Equal(new Vector3(0, 3, -10), sound.transform.position);
            Assert.Equal(new[] { "Sfx_Shield_Break PlaySound" }, Posted());

            // The sound reports its end after one second; the despawn asked for at Play still counts.
            Run(1.5f);
            // At 1.5 s after Play the sound is still active. At 2.1 s it is back in the pool, and
            // the factory's despawn count is 0.
            Assert.True(sound.gameObject.activeSelf);
            Run(0.6f);
            Assert.False(sound.gameObject.activeSelf || sound.IsSpawn);
            Assert.Equal(0, factory.GetDespawnCount());
        }

        [Fact]
        public void MutesAreSavedAndAppliedAgainAtSetup()
        {
            var playSfx = (GroupComponent)FabricManager.Instance.GetComponentByName("Audio_PlaySceneSfx");
            var dialogSfx = (GroupComponent)FabricManager.Instance.GetComponentByName("Audio_DialogSfx");
            // A saved Music_Mute of 1 is what setup must apply, and to the music only.
            PlayerPrefs.SetInt("Music_Mute", 1);

            m_audio.OnFinishPreSetup();
            Assert.True(m_music.Mute);
            Assert.False(playSfx.Mute || dialogSfx.Mute);

            // Muting sfx covers both sfx groups and saves Sfx_Mute as 1; unmuting music saves
            // Music_Mute as 0.
            m_audio.SetSfxMute(true);
            m_audio.SetMusicMute(false);
            Assert.True(playSfx.Mute && dialogSfx.Mute);
            Assert.False(m_music.Mute);
            Assert.Equal(1, PlayerPrefs.GetInt("Sfx_Mute"));
            Assert.Equal(0, PlayerPrefs.GetInt("Music_Mute"));
        }
    }
}
