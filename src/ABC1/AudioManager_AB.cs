/*
 * Plays the table's sound cues. Short effects such as button, chip, card, win and betting-phase
 * announcements go through one shared effects source, picked by a GameUtils.Music value. The
 * looping wheel-spin sound has its own source so it can be started and stopped without cutting off
 * effects.
 */
using UnityEngine;

namespace ABC1
{
    public class AudioManager_AB : MonoBehaviour
    {
        public AudioClip button;
        public AudioClip undo;
        public AudioClip chips;
        public AudioClip houseCard;
        public AudioClip andar;
        public AudioClip bahar;
        public AudioClip win;
        public AudioClip lastChanceClip;
        public AudioClip noMoreBetClip;
        public AudioClip placeYourBet;

        /// <summary>
        /// Kept apart from the effects source so Stop here halts only the spin sound.
        /// </summary>
        public AudioSource wheelSpinSound;
        public AudioSource effectsAudioSource;

        public void StartWheelSpin()
        {
            wheelSpinSound.Play();
        }

        /// <summary>
        /// PlayOneShot does not replace what is already playing on the source, so several cues can
        /// overlap. Music values with no case here fall to default and play nothing.
        /// </summary>
        public void PlayMusic(GameUtils.Music music)
        {
            switch (music)
            {
                case GameUtils.Music.UNDO:
                    effectsAudioSource.PlayOneShot(undo);
                    break;
                case GameUtils.Music.WIN:
                    effectsAudioSource.PlayOneShot(win);
                    break;
                case GameUtils.Music.BUTTON:
                    effectsAudioSource.PlayOneShot(button);
                    break;
                case GameUtils.Music.CHIPS:
                    effectsAudioSource.PlayOneShot(chips);
                    break;
                case GameUtils.Music.HOUSE_CARD:
                    effectsAudioSource.PlayOneShot(houseCard);
                    break;
                case GameUtils.Music.ANDAR:
                    effectsAudioSource.PlayOneShot(andar);
                    break;
                case GameUtils.Music.BAHAR:
                    effectsAudioSource.PlayOneShot(bahar);
                    break;
                case GameUtils.Music.NO_MORE_BET:
                    effectsAudioSource.PlayOneShot(noMoreBetClip);
                    break;
                case GameUtils.Music.PLACE_BETS:
                    effectsAudioSource.PlayOneShot(placeYourBet);
                    break;
                case GameUtils.Music.FINAL_CHANCE:
                    effectsAudioSource.PlayOneShot(lastChanceClip);
                    break;
                default :
                    break;
            }
        }

        public void StopWheelSpin()
        {
            wheelSpinSound.Stop();
        }

        /// <summary>
        /// Both sources get the inverse of soundOn, so passing true unmutes them. The spin sound is
        /// stopped on every call, including when sound is turned back on, so it stays silent until
        /// StartWheelSpin runs again.
        /// </summary>
        public void Mute(bool soundOn)
        {
            effectsAudioSource.mute = !soundOn;
            wheelSpinSound.mute = !soundOn;
            wheelSpinSound.Stop();
        }
    }
}
