/*
 * Plays the table's sounds through two AudioSources. wheelSpinSound is started and stopped
 * explicitly. effectsAudioSource serves PlayMusic with PlayOneShot, so effects can overlap without
 * cutting each other off. PlayMusic maps each handled Music value to one clip, and several values
 * play nothing. Mute changes both sources together.
 */
using GameUtils;
using UnityEngine;

namespace SELTEVIO
{
    public class AudioManager_SELNENOR : MonoBehaviour
    {
        public AudioClip button;
        public AudioClip undo;
        public AudioClip chips;
        public AudioClip win;
        public AudioClip lastChanceClip;
        public AudioClip noMoreBetClip;
        public AudioClip placeYourBet;
        public AudioClip coinClip;
        public AudioSource wheelSpinSound;
        public AudioSource effectsAudioSource;

        public void StartWheelSpin()
        {
            wheelSpinSound.Play();
        }

        /// <summary>
        /// Each case plays its clip once over whatever is already sounding on the effects source.
        /// </summary>
        public void PlayMusic(Music music)
        {
            switch (music)
            {
                case Music.UNDO:
                    effectsAudioSource.PlayOneShot(undo);
                    break;
                case Music.WIN:
                    effectsAudioSource.PlayOneShot(win);
                    break;
                case Music.BUTTON:
                    effectsAudioSource.PlayOneShot(button);
                    break;
                case Music.CHIPS:
                    effectsAudioSource.PlayOneShot(chips);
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
                case Music.FINAL_CHANCE:
                    effectsAudioSource.PlayOneShot(lastChanceClip);
                    break;
                // These values are accepted but play no sound here; a value without any case also
                // falls through doing nothing.
                case Music.TAB:                
                case Music.HOUSE_CARD:                
                case Music.ANDAR:                
                case Music.BAHAR:                
                case Music.WHEEL_STOP:                
                case Music.INFO:                
                case Music.WHEEL_SPIN:
                    break;

            }
        }

        public void StopWheelSpin()
        {
            wheelSpinSound.Stop();
        }

        /// <summary>
        /// true unmutes and false mutes both sources. The wheel sound is stopped either way, so
        /// turning sound back on does not resume a spin that was playing.
        /// </summary>
        public void Mute(bool soundOn)
        {
            effectsAudioSource.mute = !soundOn;
            wheelSpinSound.mute = !soundOn;
            wheelSpinSound.Stop();
        }
    }

}
