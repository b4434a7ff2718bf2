/*
 * Drives a highlight effect made of a frame with an Animator and a background that pops in.
 * ShowHighlightAnim makes the background visible at four times size and tweens it down to normal
 * over half a second. Reset hides it again and cancels its tweens. StopHighlightAnim turns the
 * frame's Animator off and puts back its static sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STW2
{
    public class HighlightSTW : MonoBehaviour
    {
        public GameObject frame;
        Animator animator;
        public Sprite frameImage;
        public GameObject HighLightBG;
        // Start is called before the first frame update
        void Start()
        {
            animator = frame.GetComponent<Animator>();
            StopHighlightAnim();
        }

        public void Reset()
        {
            HighLightBG.SetActive(false);
            HighLightBG.transform.localScale = new Vector3(1, 1, 1);
            // Cancelling any running scale tween stops it from changing the scale that was just
            // reset.
            LeanTween.cancel(HighLightBG);
        }
      
        public void ShowHighlightNumber(string lucky)
        {
            lucky.Substring(2, 1);
        }

        public void ShowHighlightAnim()
        {
            HighLightBG.transform.localScale = new Vector3(4.1f, 4.1f, 4.1f);
            HighLightBG.SetActive(true);
            LeanTween.scale(HighLightBG, new Vector3(1f, 1f, 1f), 0.5f);
        }

        public void PlayHighlightAnim()
        {
        }

        public void StopHighlightAnim()
        {
            // animator is cached in Start, so a call made before Start does nothing.
            if(animator != null)
            {
                animator.speed = 1f;
                animator.enabled = false;
                frame.GetComponent<Image>().sprite = frameImage;
            }
        }
    }
}
