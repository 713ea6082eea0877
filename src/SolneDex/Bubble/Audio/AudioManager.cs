/*
 * Wraps the Fabric audio system for music and sound effects, and keeps the player's mute choices
 * in PlayerPrefs. Awake fills a static table of effect event names from the SfxSoundType enum.
 * OnFinishPreSetup then looks up the music switch component and reapplies the saved mute flags.
 * Every music call goes through that switch component, so OnFinishPreSetup must run first. Sound
 * effects are posted as Fabric events from the main audio listener's object.
 */
using UnityEngine;

namespace SolneDex.Bubble.Audio
{
    public class AudioManager : SystemService
    {
        #region Fields
        /// <summary>
        /// Found by name in OnFinishPreSetup and null before that, so every music method depends on
        /// that call having run.
        /// </summary>
        private Fabric.SwitchComponent _musicSwitchComponent;
        #endregion

        public static AudioManager Instance
        {
            get { return SingletonMonoBehavior<AudioManager>.Instance; }
        }


        #region Unity Callbacks

        void Awake()
        {
            CacheSfxSoundEventName();
        }

        #endregion

        #region Public Functions

        public override void OnFinishPreSetup()
        {
            // This must come before the mute calls below, because SetMusicMute dereferences this
            // component.
            _musicSwitchComponent = Fabric.GetFabricManager.Instance().GetComponentByName("Audio_Music") as Fabric.SwitchComponent;

            // Reapplying the stored flags also writes the same values back to PlayerPrefs.
            SetMusicMute(IsPrefsMusicMute());
            SetSfxMute(IsPrefsSfxMute());

            base.OnFinishPreSetup();
        }

        #region Pefs.

        public bool IsPrefsMusicMute()
        {
            // GetInt returns 0 for a missing key, so music counts as unmuted until a mute choice
            // has been saved.
            return (PlayerPrefs.GetInt("Music_Mute") == 0) ? false : true;
        }

        private void SetPrefMusicMute(bool mute)
        {
            PlayerPrefs.SetInt("Music_Mute", (mute) ? 1 : 0);
        }

        public bool IsPrefsSfxMute()
        {
            return (PlayerPrefs.GetInt("Sfx_Mute") == 0) ? false : true;
        }

        private void SetPrefSfxMute(bool mute)
        {
            PlayerPrefs.SetInt("Sfx_Mute", (mute) ? 1 : 0);
        }

        #endregion

        #region Music

        public void ResumeMusic()
        {
            // Posting PlaySound only when the switch is idle keeps a running track from being
            // restarted.
            if (_musicSwitchComponent.IsPlaying() == false)
            {
                GameObject fromObject = SingletonMonoBehavior<MainAudioListener>.Instance.gameObject;
                Fabric.EventManager.Instance.PostEvent("Music", Fabric.EventAction.PlaySound, fromObject);
            }
        }

        public void StopMusic()
        {
            _musicSwitchComponent.Stop();
        }

        public void PlayMusic(MusicType type)
        {
            string musicName = MusicTypeToName(type);

            //reduce process if the music is already playing the proper music.
            bool reloadMusic = true;
            // For a MusicType value X the name is Music_X. If the switch already has a child named
            // Music_X selected, the SetSwitch event is skipped and only ResumeMusic runs.
            if (_musicSwitchComponent._selectedComponent != null &&
                _musicSwitchComponent._selectedComponent.name == musicName)
            {
                reloadMusic = false;
            }

            if (reloadMusic)
            {
                GameObject fromObject = SingletonMonoBehavior<MainAudioListener>.Instance.gameObject;
                Fabric.EventManager.Instance.PostEvent("Music", Fabric.EventAction.SetSwitch, musicName, fromObject);
            }

            ResumeMusic();
        }

        #endregion Music

        #region Sound

        public void PlaySound(SfxSoundType type, GameObject fromObject = null)
        {
            string eventName = SfxSoundTypeToEventName(type);

            fromObject = SingletonMonoBehavior<MainAudioListener>.Instance.gameObject;

            Fabric.EventManager.Instance.PostEvent(eventName, fromObject);
        }

        private static string[] _sfxSoundTypeEventName;

        private static void CacheSfxSoundEventName()
        {
            // The table is static, so only the first AudioManager to wake builds it and later
            // instances reuse it.
            if (_sfxSoundTypeEventName != null)
                return;
            _sfxSoundTypeEventName = new string[(int)SfxSoundType.End];

            // Index 0 stays null. Every other slot holds the enum member's name, which is used
            // directly as the Fabric event name.
            for( int i = 1; i < (int)SfxSoundType.End; i++)
            {
                SfxSoundType soundType = (SfxSoundType)i;
                _sfxSoundTypeEventName[i] = soundType.ToString();
            }
        }

        public void SetSfxMute(bool mute)
        {
            var sfxGroup = Fabric.GetFabricManager.Instance().GetComponentByName("Audio_PlaySceneSfx") as Fabric.GroupComponent;
            // Each group is muted only if it is found by name, but the preference is saved either
            // way.
            if( sfxGroup != null)
                sfxGroup.Mute = mute;

            sfxGroup = Fabric.GetFabricManager.Instance().GetComponentByName("Audio_DialogSfx") as Fabric.GroupComponent;
            if (sfxGroup != null)
                sfxGroup.Mute = mute;

            SetPrefSfxMute(mute);
        }

        #endregion // Sound

        public static string SfxSoundTypeToEventName(SfxSoundType type)
        {
            // Reads the table built in Awake. Indexing throws if no AudioManager has woken yet,
            // and slot 0 yields null.
            return _sfxSoundTypeEventName[(int)type];
        }

        public static string MusicTypeToName(MusicType type)
        {
            return "Music_" + type;
        }

        public void SetMusicVolume(float volume)
        {
            _musicSwitchComponent.SetVolume(volume);
        }

        public void SetMusicMute(bool mute)
        {

            _musicSwitchComponent.Mute = mute;

            SetPrefMusicMute(mute);
        }

        #endregion
    }
}
