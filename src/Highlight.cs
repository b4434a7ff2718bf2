/*
 * Shows and animates a winning highlight whose parts depend on UIManager's game type: Reset hides
 * and clears them, PlayHighlightAnim jumps an animator to a named state, and StopHighlightAnim
 * freezes it and restores the frame sprite. The animator field starts as the frame's animator but
 * is replaced by HighlightG's in DOUBLE_CHANCE and SELTEVIO, and later calls use whichever was set
 * last.
 */
using UnityEngine;
using UnityEngine.UI;

public class Highlight : MonoBehaviour
{

    public GameObject midHighlight;
    public GameObject innerHighlight;
    public GameObject HighLightBG;
    public GameObject HighlightG;
    public GameObject frame;

    Animator animator;
    public Sprite frameImage;

    void Start()
    {
        // Returns null if the frame has no Animator, which the null checks in StopHighlightAnim
        // allow for.
        animator = frame.GetComponent<Animator>();
        StopHighlightAnim();
    }

    public void Reset()
    {
        switch (UIManager.Instance.gameType)
        {
            case GameUtils.GameType.GameJJ:
                break;
            case GameUtils.GameType.DOUBLE_CHANCE:
            case GameUtils.GameType.SELTEVIO:
                midHighlight.SetActive(false);
                midHighlight.transform.GetChild(0).GetComponent<Text>().text = "";
                innerHighlight.SetActive(false);
                innerHighlight.transform.GetChild(0).GetComponent<Text>().text = "";
                break;
            case GameUtils.GameType.TRIPLE_CHANCE:
                HighlightG.SetActive(false);
                HighlightG.transform.GetChild(0).GetComponent<Text>().text = "";
                HighlightG.transform.GetChild(1).GetComponent<Text>().text = "";
                HighlightG.transform.GetChild(2).GetComponent<Text>().text = "";
                HighLightBG.SetActive(false);
                frame.SetActive(false);
                // Triple chance also deactivates this object itself, so it stays hidden until
                // something activates it again.
                gameObject.SetActive(false);
                break;
            case GameUtils.GameType.GameS2W:
            case GameUtils.GameType.GameS2W2:
                HighLightBG.SetActive(false);
                break;

        }
    }

    public void PlayHighlightAnim()
    {
        switch (UIManager.Instance.gameType)
        {
            case GameUtils.GameType.GameJJ:
                break;
            case GameUtils.GameType.DOUBLE_CHANCE:
            case GameUtils.GameType.SELTEVIO:
                // Overwrites the shared field, so later triple chance or wheel calls act on
                // HighlightG's animator rather than the frame's.
                animator = HighlightG.GetComponent<Animator>();
                animator.CrossFade("HighLightSparkle", 0);
                break;
            case GameUtils.GameType.TRIPLE_CHANCE:
                // Enabled again because StopHighlightAnim disables it; a zero-length CrossFade
                // jumps straight to the state.
                animator.enabled = true;
                animator.speed = 1f;
                animator.CrossFade("HighLightSparkleTC", 0);
                break;
            case GameUtils.GameType.GameS2W:
            case GameUtils.GameType.GameS2W2:
                animator.enabled = true;
                animator.speed = 1f;
                animator.CrossFade("WheelFrame", 0);
                break;
        }
    }

    public void StopHighlightAnim()
    {
        // GameJJ, DOUBLE_CHANCE and SELTEVIO leave the animator running here.
        switch (UIManager.Instance.gameType)
        {
            case GameUtils.GameType.GameJJ:
                break;
            case GameUtils.GameType.DOUBLE_CHANCE:
                break;

            case GameUtils.GameType.TRIPLE_CHANCE:

                if (animator != null)
                {
                    animator.speed = 1f;
                    animator.enabled = false;
                    // Disabling the animator freezes the frame on its current sprite, so the
                    // stored frame sprite is put back.
                    frame.GetComponent<Image>().sprite = frameImage;
                }
                break;
            case GameUtils.GameType.GameS2W:
            case GameUtils.GameType.GameS2W2:
                if (animator != null)
                {
                    animator.speed = 1f;
                    animator.enabled = false;
                    frame.GetComponent<Image>().sprite = frameImage;
                }
                break;
        }
    }

}
