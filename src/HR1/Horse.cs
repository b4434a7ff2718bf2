/*
 * Moves one horse along the track and marks its standing. Run shows the horse, starts its animator
 * state and tweens it along local X to reachPos. The horse whose index equals the winning number
 * always takes 15 seconds; the others take a random 20 to 34. TrackController calls Run on every
 * horse, UpdatePos each race frame with its rank, RunToEnd when the track scroll ends, and Reset
 * before the next countdown.
 */
namespace HR1
{
    using UnityEngine;
    using UnityEngine.UI;

    public class Horse : MonoBehaviour
    {
        public HorseData horseData;
        public float startIndex;
        public string horseIndex;
        public float reachTime;
        public float reachPos;
        public UnityEngine.UI.Text numberTxt;
        public UnityEngine.UI.Image indicatorImg;
        public Sprite normalSprite;
        public Sprite betSprite;
        public Sprite winnerSprite;
        public int position;
        public int totalBetAmount;
        Animator animator => GetComponent<Animator>();
        /// <summary>
        /// Rank 0 gets the winner sprite whether or not the horse has a stake; other ranks show the
        /// bet sprite when totalBetAmount is above zero and the normal sprite otherwise.
        /// </summary>
        public void UpdatePos(int pos)
        {
            position = pos;
            if (totalBetAmount > 0)
            {
                if (pos == 0)
                {
                    indicatorImg.sprite = winnerSprite;
                }
                else
                {
                    indicatorImg.sprite = betSprite;
                }
            }
            else
            {
                if (pos == 0)
                {
                    indicatorImg.sprite = winnerSprite;
                }
                else
                {
                    indicatorImg.sprite = normalSprite;
                }
            }
        }
        public void Run(string winNum)
        {
            gameObject.SetActive(true);
            // Parsing drops leading zeros, e.g. "03" shows as "3"; Reset writes the raw index
            // back.
            numberTxt.text = int.Parse(horseIndex).ToString();
            PlayAnim();
            if (winNum == horseIndex)
            {
                reachTime = 15;
                LeanTween.moveLocalX(gameObject, reachPos, reachTime).setEasePunch().setEaseOutBounce();
            }
            else
            {
                reachTime = Random.Range(20, 35);
                LeanTween.moveLocalX(gameObject, reachPos, reachTime).setEasePunch().setEaseShake();
            }
        }

        internal void RunToEnd()
        {
            LeanTween.cancel(gameObject);
            // Dashes to x 1000 in a 28th of this horse's run time, e.g. about 0.54 s after the
            // winner's 15 s.
            LeanTween.moveLocalX(gameObject, 1000, reachTime / 28f);
        }

        public void Stop()
        {
            LeanTween.cancel(gameObject);
            animator.enabled = false;
        }

        public void Reset()
        {
            LeanTween.cancel(gameObject);
            transform.localPosition = new Vector3(startIndex, transform.localPosition.y, transform.localPosition.z);
            gameObject.SetActive(false);
            numberTxt.text = horseIndex;
            totalBetAmount = 0;
        }

        void PlayAnim()
        {
            animator.enabled = true;
            animator.Play("horse" + horseIndex);
        }
    }
}
