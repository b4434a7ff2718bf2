/*
 * Plays the cues shared by every game through one effects source, reached through the static
 * Instance. PlayMusic and PlayEffects each map an enum value to its clip and play it with
 * PlayOneShot, so cues can overlap without cutting each other off. Mute only touches
 * effectsAudioSource.
 */
using UnityEngine;

/// <summary>
/// Sound cues shared by every game, reached through Instance. One-shot cues share
/// effectsAudioSource; the wheel spin clips are handed to the game's own spin source.
/// </summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null until an AudioManager wakes; if another one wakes later, it
    /// replaces this one.
    /// </summary>
    public static AudioManager Instance;

    public AudioClip wheelSpinClipJJ;
    public AudioClip wheelR;

    public AudioClip button;
    public AudioClip buttonR;
    public AudioClip chips;
    public AudioClip undo;
    public AudioClip tab;

    public AudioClip coinAnimation;
    public AudioClip winR;
    public AudioClip noWinR;

    public AudioSource effectsAudioSource;

    void Awake()
    {
        Instance = this;
    }

    public void PlayMusic(GameUtils.Music music)
    {
        switch (music)
        {
            case GameUtils.Music.BUTTON:
                effectsAudioSource.PlayOneShot(button);
                break;
            case GameUtils.Music.BUTTON_R:
                effectsAudioSource.PlayOneShot(buttonR);
                break;
            case GameUtils.Music.CHIPS:
                effectsAudioSource.PlayOneShot(chips);
                break;
            case GameUtils.Music.UNDO:
                effectsAudioSource.PlayOneShot(undo);
                break;
            case GameUtils.Music.TAB:
                effectsAudioSource.PlayOneShot(tab);
                break;
            // Music values without a case here play nothing and raise no error.
            default:
                break;
        }
    }

    public void PlayEffects(GameUtils.Effects effect)
    {
        switch (effect)
        {
            case GameUtils.Effects.COIN_ANIMATION:
                effectsAudioSource.PlayOneShot(coinAnimation);
                break;
            case GameUtils.Effects.WIN_R:
                effectsAudioSource.PlayOneShot(winR);
                break;
            case GameUtils.Effects.NO_WIN_R:
                effectsAudioSource.PlayOneShot(noWinR);
                break;
            // Effects values without a case are ignored the same way.
            default:
                break;
        }
    }

    /// <summary>
    /// soundOn true unmutes the effects source and false mutes it.
    /// </summary>
    public void Mute(bool soundOn)
    {
        effectsAudioSource.mute = !soundOn;
    }
}
