/*
 * Plays the game's sounds through two AudioSources. wheelSpinSound carries the wheel clip, which
 * is started and stopped on demand. effectsAudioSource fires one-shot clips chosen from a Music
 * value. Mute switches both sources together and also stops the wheel, so a spin sound started
 * before muting does not come back when sound is turned on again.
 */
using GameUtils;
using UnityEngine;
namespace TFC1
{
    public class AudioManager_TFC : MonoBehaviour
    {
        public AudioSource wheelSpinSound;
        [Space]
        public AudioClip wheel1Clip;
        [Space]
        public AudioClip chipClip;
        public AudioClip lastChanceClip;
        public AudioClip winClip;
        public AudioClip undoClip;
        public AudioClip buttonClip;
        public AudioClip coinClip;
        public AudioClip noMoreBetClip;
        public AudioClip placeYourBet;

        [Space]
        public AudioSource effectsAudioSource;

        public void StartWheelSpin()
        {
            // The clip is assigned on every call, so this source plays wheel1Clip here. Calling
            // Play on a source that is already playing restarts it from the beginning.
            wheelSpinSound.clip = wheel1Clip;
            wheelSpinSound.Play();
        }

        public void StopWheelSpin()
        {
            wheelSpinSound.Stop();
        }

        public void PlayMusic(Music music)
        {
            // WHEEL_SPIN plays wheel1Clip as a one-shot on the effects source, not on
            // wheelSpinSound, so StopWheelSpin does not cut it off.
            switch (music)
            {
                case Music.BUTTON:
                    effectsAudioSource.PlayOneShot(buttonClip);
                    break;
                case Music.CHIPS:
                    effectsAudioSource.PlayOneShot(chipClip);
                    break;
                case Music.UNDO:
                    effectsAudioSource.PlayOneShot(undoClip);
                    break;
                case Music.WHEEL_SPIN:
                    effectsAudioSource.PlayOneShot(wheel1Clip);
                    break;
                case Music.FINAL_CHANCE:
                    effectsAudioSource.PlayOneShot(lastChanceClip);
                    break;
                case Music.WIN:
                    effectsAudioSource.PlayOneShot(winClip);
                    break;
                case Music.COIN_ANIMATION:
                    effectsAudioSource.PlayOneShot(coinClip);
                    break;
                case Music.NO_MORE_BET:
                    effectsAudioSource.PlayOneShot(noMoreBetClip);
                    break;
                case Music.PLACE_BETS:
                    effectsAudioSource.PlayOneShot(placeYourBet);
                    break;
            }
        }

        /// <summary>
        /// A soundOn of true unmutes both sources and false mutes them. The wheel is stopped in
        /// either case, so passing true while a spin sound plays still ends that sound.
        /// </summary>
        public void Mute(bool soundOn)
        {
            effectsAudioSource.mute = !soundOn;
            wheelSpinSound.mute = !soundOn;
            wheelSpinSound.Stop();
        }
    }
}
