/*
 * Drives a two-wheel result display: a two-digit win number is split so the first digit goes to
 * the outer wheel and the second to the inner wheel, and the same digits pick a card value and
 * suit shown on resultObj. StartSpin resets the display, remembers whether the round is a bonus
 * spin and starts both wheels; the inner wheel's completion callback then shows the highlight,
 * tells GameTFC the spin is done, reveals the result and stops the wheel sound.
 * ResetWheelComponents returns the bonus image and result card to their hidden resting state
 * before each spin or placement.
 */
using Galnevio;
using TFC1;
using UnityEngine;
using UnityEngine.UI;

namespace TFC1
{
    public class WheelController_TFC : MonoBehaviour
    {
        public enum BonusType
        {
            NO_BONUS,
            BONUS_1, BONUS_2
        }
        public BonusType bonusType = BonusType.NO_BONUS;

        [Space]
        public GameObject centerWheel;
        public Sprite[] bonusValSprite;
        [Space]
        public Image bonusValueImg;
        public Transform resultObj;
        /// <summary>
        /// Indexed by the first digit of the win number, so that digit must be 0 to 5; e.g. "23"
        /// shows Q with cardSuiteI[3].
        /// </summary>
        string[] cardValueI = new string[] { "A", "K", "Q", "J", "10", "9" };
        public Sprite[] cardSuiteI;


        [Space]
        [Header("Wheels")]
        public Wheel_TFC outerWheel;
        public Wheel_TFC innerWheel;
        [Header("Highlights")]
        public Highlight_TFC highlight;

        GameTFC gameS
        {
            get
            {
                return gameObject.GetComponentInParent<GameTFC>();
            }
        }

        [Space]
        private bool prevBonusSpin;
        private int prebBonusValue;

        public ParticleSystem coinPS;
        public void Reset()
        {
            outerWheel.Reset();
            innerWheel.Reset();
            highlight.ResetResult();
            ResetWheelComponents();
        }

        void Awake()
        {
            // Clearing the delegates first leaves only these two handlers attached after Awake;
            // AddListeners and RemoveListeners attach or detach the same pair.
            outerWheel.OnSpinComplete = null;
            innerWheel.OnSpinComplete = null;

            outerWheel.OnSpinComplete += OnSpinCompleteOuter;
            innerWheel.OnSpinComplete += OnSpinCompleteInner;

            ResetWheelComponents();
            coinPS.gameObject.SetActive(false);
        }

        internal void AddListeners()
        {
            outerWheel.OnSpinComplete += OnSpinCompleteOuter;
            innerWheel.OnSpinComplete += OnSpinCompleteInner;
        }


        internal void RemoveListeners()
        {
            outerWheel.OnSpinComplete -= OnSpinCompleteOuter;
            innerWheel.OnSpinComplete -= OnSpinCompleteInner;
        }

        public void ThrowCoins()
        {
            // The particle system stays inactive from Awake until the first call here.
            coinPS.gameObject.SetActive(true);
            coinPS.Play();
            AudioManager.Instance.PlayEffects(GameUtils.Effects.COIN_ANIMATION);
        }

        internal void SetWinPos(string winNum)
        {
            ResetWheelComponents();

            // winNum needs at least two characters, otherwise Substring throws
            // ArgumentOutOfRangeException.
            string outerNum = winNum.Substring(0, 1);
            string innerNum = winNum.Substring(1, 1);
            // Unlike StartSpin, this touches no audio or bonus state.
            outerWheel.StartRotationImmediate(outerNum);
            innerWheel.StartRotationImmediate(innerNum);
        }

        internal void StartSpin(string winNum,bool bonusS,int bonusV)
        {
            ResetWheelComponents();
            gameS.audioManager.StartWheelSpin();
            prevBonusSpin = bonusS;
            prebBonusValue = bonusV;

            string outerNum = winNum.Substring(0, 1);
            string innerNum = winNum.Substring(1, 1);
            outerWheel.StartRotation(outerNum);
            innerWheel.StartRotation(innerNum);

            // Passes the current bonusType field, so the centre animation follows whatever bonus
            // type is already set.
            CentreWheelAnim(bonusType);
            if (GameController.Instance.playerBonus && bonusS)
            {
                // bonusV is 1-based here: a bonus value of 2 shows bonusValSprite[1]; without an
                // active bonus the first sprite is used.
                bonusValueImg.sprite = bonusValSprite[bonusV - 1];
            }
            else
            {
                bonusValueImg.sprite = bonusValSprite[0];
            }

            resultObj.gameObject.SetActive(false);
            // The card is written now but stays hidden because resultObj was just deactivated;
            // ShowBonusAfterSpin reveals it.
            UpdateWinNumber(winNum);
        }
       
        public void UpdateWinNumber(string number)
        {
            if (number!="")
            {
                resultObj.GetChild(0).GetComponent<Text>().enabled = true;
                resultObj.GetChild(1).GetComponent<Image>().enabled = true;
                // Both digits go through int.Parse, so non-digit characters throw FormatException.
                int index = int.Parse(number.Substring(0, 1));
                int suiteI = int.Parse(number.Substring(1, 1));
                resultObj.GetChild(0).GetComponent<Text>().text = cardValueI[index];
                resultObj.GetChild(1).GetComponent<Image>().sprite = cardSuiteI[suiteI];
            }
            else
            {
                resultObj.GetChild(0).GetComponent<Text>().enabled = false;
                resultObj.GetChild(1).GetComponent<Image>().enabled = false;
            }
        }

        private void CentreWheelAnim(BonusType bonusT)
        {
            bonusType = bonusT;
            // Any bonus type plays the 2xAnim state; only NO_BONUS plays IdleSpin.
            switch (bonusT)
            {
                case BonusType.NO_BONUS:
                    centerWheel.GetComponent<Animator>().Play("IdleSpin");
                    break;

                default:
                    centerWheel.GetComponent<Animator>().Play("2xAnim");
                    break;
            }
        }

        public void ResetWheelComponents()
        {
            highlight.ResetResult();
            LeanTween.cancel(bonusValueImg.gameObject);
            LeanTween.cancel(resultObj.gameObject);

            bonusValueImg.color = new Color(255, 255, 255, 255);
            bonusValueImg.transform.localPosition = new Vector3(0, 0, 0);
            bonusValueImg.transform.localScale = new Vector3(1, 1, 1);
            bonusValueImg.gameObject.SetActive(false);

            resultObj.transform.localPosition = Vector3.zero;
            resultObj.transform.localScale = new Vector3(1, 1, 1);
            resultObj.gameObject.SetActive(false);
            UpdateWinNumber("");
        }

        public void ShowBonusBeforeSpin()
        {

        }

        public void ShowBonusAfterSpin()
        {
            // Every case hides the bonus image; they differ only in where the result card sits and
            // how the bonus image is placed and scaled for later.
            switch (bonusType)
            {
                case BonusType.BONUS_1:
                    bonusValueImg.gameObject.SetActive(false);
                    resultObj.transform.localPosition = Vector3.zero;
                    break;

                case BonusType.BONUS_2:
                    bonusValueImg.gameObject.SetActive(false);
                    resultObj.transform.localPosition = new Vector3(0.5f, 3.4f, 0);
                    bonusValueImg.transform.localPosition = new Vector3(0, -70, 0);
                    bonusValueImg.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    break;
                case BonusType.NO_BONUS:
                    bonusValueImg.gameObject.SetActive(false);
                    resultObj.transform.localPosition = Vector3.zero;
                    bonusValueImg.transform.localPosition = new Vector3(0, -70, 0);
                    bonusValueImg.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    break;

            }
            resultObj.gameObject.SetActive(true);

        }

        public void ShowBonusOnSpin()
        {
            LeanTween.cancel(bonusValueImg.GetComponent<RectTransform>());
            LeanTween.cancel(resultObj.gameObject);
            bonusValueImg.gameObject.SetActive(true);

        }

        public void ShowBonusOnReset()
        {


            switch (bonusType)
            {
                case BonusType.BONUS_1:
                case BonusType.BONUS_2:

                    // Only after a bonus spin: the bonus image starts fully transparent and fades
                    // in and out while the result card shrinks to nothing and back, each
                    // half-cycle taking one second, for int.MaxValue ping-pong loops until a later
                    // cancel stops them.
                    if(prevBonusSpin)
                    {
                        bonusValueImg.gameObject.SetActive(true);

                        bonusValueImg.transform.localPosition = new Vector3(0, (0), 0);
                        resultObj.transform.localPosition = new Vector3(0, (0), 0);

                        bonusValueImg.color = new Color(255, 255, 255, 0);
                        bonusValueImg.transform.localScale = new Vector3(1, 1, 1);
                        LeanTween.cancel(bonusValueImg.GetComponent<RectTransform>());
                        LeanTween.cancel(resultObj.gameObject);

                        LeanTween.scale(resultObj.gameObject, new Vector3(0, 0, 0), 1f).setLoopPingPong(int.MaxValue);
                        LeanTween.alpha(bonusValueImg.GetComponent<RectTransform>(), 1, 1f).setLoopPingPong(int.MaxValue);
                    }
                    break;
            }
        }

        public void OnSpinCompleteOuter(string winNumber)
        {
        }
        /// <summary>
        /// The inner wheel's completion is the one that ends the round; the outer wheel's callback
        /// does nothing.
        /// </summary>
        public void OnSpinCompleteInner(string winNumber)
        {
            highlight.ShowResult(2,winNumber);                        
            gameS.SpinComplete();
            ShowBonusAfterSpin();
            gameS.audioManager.StopWheelSpin();   
        }
    }
}
