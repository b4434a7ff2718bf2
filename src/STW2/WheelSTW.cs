/*
 * Controls the centre of a spinning wheel: a spin animation on centerWheel's first child, a coin
 * particle burst, and the power-spin image next to UIManager's result text.
 * StartCenterWheelRotation runs the spin, and ShowPowerModeOnSpin then stops it, records the power
 * mode, and starts endless pulse tweens. ScalePowerModeOnSpin and ShowPowerModeAfterSpin move the
 * image to its small slot below the result. ShowPowerModeOnReset replays the pulse only when the
 * last spin was in power mode. Power values index powerValSprite starting from 1, with 0 treated
 * like 1.
 */
using Galnevio;
using UnityEngine;
using UnityEngine.UI;

namespace STW2
{
    public class WheelSTW : MonoBehaviour
    {

        public GameObject centerWheel;

        public Sprite[] powerValSprite;

        public Image powerSpinImg;

        /// <summary>
        /// True from Awake until the first StartCenterWheelRotation call.
        /// </summary>
        public bool firstRun;

        public GameObject coinPSPrefab;
        public ParticleSystem coinPS { get; set; }

        /// <summary>
        /// Power mode and value as of the last ShowPowerModeOnSpin call; ShowPowerModeOnReset
        /// checks the mode.
        /// </summary>
        private bool previousPowerSpin;

        private int previousPowerValue;

        void Awake()
        {
            firstRun = true;

            // The coin particle system is created once, kept under centerWheel, and reused by
            // ThrowCoins.
            coinPS = Instantiate(coinPSPrefab).GetComponent<ParticleSystem>();

            coinPS.gameObject.SetActive(false);
            coinPS.transform.SetParent(centerWheel.transform);
            coinPS.transform.localPosition = new Vector3(0f,0f,0f);
            coinPS.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
            // The spin child starts hidden and its Animator off until StartCenterWheelRotation
            // turns them on.
            centerWheel.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            centerWheel.transform.GetChild(0).gameObject.SetActive(false);
        }

        public void StartCenterWheelRotation(string clip)
        {
            firstRun = false;
            // Cancels tweens left on the image, such as the alpha pulse, before setting it fully
            // opaque.
            LeanTween.cancel(powerSpinImg.gameObject);
            powerSpinImg.color = new Color32(255, 255, 255, 255);
            if(UIManager.Instance.powerSpinValue > 1)
            {
                PowerSpinParticle();
            }
            centerWheel.transform.GetChild(0).gameObject.SetActive(true);
            Animator spinAnimator = centerWheel.transform.GetChild(0).GetComponent<Animator>();
            spinAnimator.enabled = true;
            // A transition time of 0 switches to the clip at once instead of blending from the
            // current state.
            spinAnimator.CrossFade(clip, 0.0f);
        }

        public void StopCenterWheelRotation(string clip)
        {
            centerWheel.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            centerWheel.transform.GetChild(0).gameObject.SetActive(false);
        }

        public void Reset()
        {

        }

        public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode)
        {

        }
        public void CancelTweens()
        {

        }

        public void ThrowCoins()
        {
            coinPS.gameObject.SetActive(true);
            coinPS.Play();
            AudioManager.Instance.PlayEffects(GameUtils.Effects.COIN_ANIMATION);
        }

        public void PowerSpinParticle()
        {

        }

        public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode)
        {
            // Places the image in the small slot below the result text, where
            // ScalePowerModeOnSpin's tween ends: scale 0.3 at y -80.
            powerSpinImg.transform.localPosition = new Vector3(-4.5f, -80f, 0f);
            powerSpinImg.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
            if(GameController.Instance.playerBonus)
            {
                powerSpinImg.gameObject.SetActive(true);
                UIManager.Instance.GetResultTxt().transform.localPosition =  new Vector3(-4.5f, 0f, 0f);
            }
            else
            {
                powerSpinImg.gameObject.SetActive(false);
                UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(-4.5f, 0f, 0f);
            }

            if (!powerSpinMode)
            {
                powerSpinImg.sprite = powerValSprite[0];
            }
            else
            {
                // For example, power value 3 uses powerValSprite[2]. Values 0 and 1 both use index
                // 0, which is also what a non-power round shows.
                powerSpinImg.sprite = powerValSprite[(powerSpinValue == 0) ? 0 : (powerSpinValue - 1)];
            }
        }

        public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode)
        {

            if (previousPowerSpin)
            {
                powerSpinImg.transform.localPosition = new Vector3(-4.5f, 0f, 0f);
                powerSpinImg.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                powerSpinImg.color = new Color(255f,255f,255f,0f);
                UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(-4.5f, 0f, 0f);
                // Cancelling first keeps the new ping-pong loops from piling up on tweens still
                // running from the last spin.
                LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
                LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
                    LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(0f, 0f,0f), 1f).setLoopPingPong(int.MaxValue);
                    LeanTween.alpha(powerSpinImg.GetComponent<RectTransform>(),1f, 1f).setLoopPingPong(int.MaxValue);

            }

        }

        /// <summary>
        /// Records the mode and value, shows the image large at the centre, hides the spinning
        /// child, and starts two tweens: the result text pulses between its scale and zero, and the
        /// image alpha pulses. A loop count of int.MaxValue keeps them going until cancelled.
        /// </summary>
        public void ShowPowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
        {
            previousPowerSpin = powerSpinMode;
            previousPowerValue = powerSpinValue;
            powerSpinImg.transform.localPosition = new Vector3(-4.5f, 0f, 0f);
            powerSpinImg.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            powerSpinImg.color = new Color32(255, 255, 255, 255);
            powerSpinImg.sprite = powerValSprite[(powerSpinValue == 0) ? 0 : (powerSpinValue - 1)];
            centerWheel.transform.GetChild(0).gameObject.SetActive(false);
            Debug.Log("on spin");
            if (GameController.Instance.playerBonus)
            {
                powerSpinImg.gameObject.SetActive(true);
            }
            else
            {
                powerSpinImg.gameObject.SetActive(false);
            }
            powerSpinImg.color = new Color(255f,255f,255f,255f);
            centerWheel.transform.GetChild(0).GetComponent<Animator>().StopPlayback();
            LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject,new Vector3(0f,0f,0f), 1f).setLoopPingPong(int.MaxValue);
            LeanTween.alpha(powerSpinImg.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong(int.MaxValue);

        }
        /// <summary>
        /// Cancels only the image's alpha pulse, then shrinks the image to 0.3 and moves it to y
        /// -80 over one second. With a player bonus the result text moves up to y 20 to make room.
        /// </summary>
        public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
        {
            if (GameController.Instance.playerBonus)
            {
                UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(-4.5f, 20f, 0f);
            }
            else
            {
                UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(-4.5f, 0f, 0f);
            }
            powerSpinImg.sprite = powerValSprite[(powerSpinValue == 0) ? 0 : (powerSpinValue - 1)];
            LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
            LeanTween.scale(powerSpinImg.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 1f);
            LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(-4.5f, -80, 0f), 1f);
        }

        private void OnDestroy()
        {

        }
    }
}
