using GameUtils;
using UnityEngine;
namespace HR1
{
    /// <summary>
    /// The TFC1 sounds plus the race's countdown; the gallop plays as the wheel spin sound.
    /// </summary>
    public class AudioManager_TZ : TFC1.AudioManager_TFC
    {
        public AudioClip countdownClip;

        public new void PlayMusic(Music music)
        {
            if (music == Music.COUNTDOWN)
                effectsAudioSource.PlayOneShot(countdownClip);
            else
                base.PlayMusic(music);
        }
    }
}
