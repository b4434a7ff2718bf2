using UnityEngine;
using UnityEngine.UI;

namespace SELTEVIO
{
    /// <summary>
    /// The centre animation, win animation and power spin image of the two-ring wheel. Same as
    /// WheelDC, with the ShowPowerMode* arguments in GameAB's (mode, value) order.
    /// </summary>
    public class WheelAB : MonoBehaviour
    {
        public GameObject centerWheel;
        public GameObject winAnim;
        public Sprite[] powerValSprite;
        public Image powerSpinImg;

        // clip is a state of the centre wheel's animator.
        public void StartCenterWheelRotation(string clip)
        {
            UIManager.Instance.FirstGame = false;
            centerWheel.GetComponent<Animator>().CrossFade(clip, 0);
        }

        public void StopCenterWheelRotation(string clip)
        {
            centerWheel.GetComponent<Animator>().Play(clip);
        }

        public void CancelTweens()
        {
            powerSpinImg.gameObject.SetActive(false);
            winAnim.SetActive(false);
            LeanTween.cancel(powerSpinImg.gameObject);
        }

        public void ShowWinAnim(bool show)
        {
            winAnim.SetActive(show);
        }

        public void ThrowCoins()
        {
            AudioManager.Instance.PlayEffects(GameUtils.Effects.COIN_ANIMATION);
        }

        public void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue)
        {
            powerSpinImg.gameObject.SetActive(false);
        }

        /// <summary>
        /// The image shows only when the player has a bonus and power mode is on.
        /// </summary>
        public void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue)
        {
            LeanTween.cancel(powerSpinImg.gameObject);
            powerSpinImg.gameObject.SetActive(powerSpinMode && Galnevio.GameController.Instance.playerBonus);
        }

        public void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue)
        {
            if (!powerSpinMode)
            {
                powerSpinImg.gameObject.SetActive(false);
            }
            else if (Galnevio.GameController.Instance.playerBonus)
            {
                powerSpinImg.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Value n shows sprite n - 1 (0 and 1 both sprite 0), shrinking to 0.7 at y -95.
        /// </summary>
        public void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue)
        {
            LeanTween.cancel(powerSpinImg.gameObject);
            LeanTween.scale(powerSpinImg.gameObject, new Vector3(0.7f, 0.7f, 0.7f), 1f);
            LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(0, -95f, 0), 1f);
            powerSpinImg.sprite = powerValSprite[powerSpinValue == 0 ? 0 : powerSpinValue - 1];

            if (!powerSpinMode)
            {
                powerSpinImg.gameObject.SetActive(false);
            }
        }
    }
}
