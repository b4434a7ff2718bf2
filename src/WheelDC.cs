/*
 * Controls the power-spin badge and the result text around a wheel spin, mostly with LeanTween.
 * ShowPowerModeOnSpin sets the badge sprite and starts endless pulsing of badge alpha and
 * result-text scale, ScalePowerModeOnSpin stops the badge pulse and shrinks the badge below
 * centre, and ShowPowerModeAfterSpin cancels the remaining tweens and settles both. The badge is
 * only switched on in power mode, and the spin and after-spin steps hide it when GameController
 * reports no player bonus. UIManager's FirstGame is set true when this wheel awakes and cleared
 * once a spin starts.
 */
using Galnevio;
using UnityEngine;
using UnityEngine.UI;

public class WheelDC : MonoBehaviour
{

    public GameObject centerWheel;
    public Sprite[] powerValSprite;
    public Image powerSpinImg;
    public ParticleSystem coinPS { get; set; }
    public GameObject coinPSPrefab;

    bool previousPowerSpin;
    int previousPowerValue;

    void Awake() {
        // Cleared again by StartCenterWheelRotation and ShowPowerModeOnSpin.
        UIManager.Instance.FirstGame = true;
    }

    //start when animation is started 
    public void StartCenterWheelRotation(string clip)
    {
        UIManager.Instance.FirstGame = false;
    }

    //end when animation is stoped
    public void StopCenterWheelRotation(string clip)
    {
    }

    public void Reset()
    {
    }

    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode) {
        // Hides the badge whatever the arguments are.
        powerSpinImg.gameObject.SetActive(false);
    }

    public void CancelTweens() {
        powerSpinImg.gameObject.SetActive(false);
        LeanTween.cancel (powerSpinImg.gameObject);
    }

    public void ThrowCoins() {
        AudioManager.Instance.PlayEffects(GameUtils.Effects.COIN_ANIMATION);
    }

    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode) {
        LeanTween.cancel (powerSpinImg.gameObject);
        LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
        // The ping-pong scale started in ShowPowerModeOnSpin can stop at any size, so scale is put
        // back to 1 after cancelling it.
        UIManager.Instance.GetResultTxt().transform.localScale = new Vector3(1f, 1f, 1f);
        if (powerSpinMode)
        {
            // Same spot and scale that ScalePowerModeOnSpin tweens toward, so the badge lands
            // there even without that tween.
            powerSpinImg.transform.localPosition = new Vector3(0, -95f, 0);
            powerSpinImg.transform.localScale = new Vector3(0.7f, 0.7f, 0.4f);
            LeanTween.alpha(powerSpinImg.gameObject, 1f, 0.1f);
            powerSpinImg.gameObject.SetActive(true);
        }


        if (!powerSpinMode)
        {
            UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0, 0, 0);
        }

        // Without a player bonus the badge is hidden even in power mode; with a bonus but no power
        // mode it keeps its current state.
        if (GameController.Instance.playerBonus) {
            if (powerSpinMode)
            {
                UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0, 0, 0);
                powerSpinImg.gameObject.SetActive(true);
            }
        }
        else {
            UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0, 0, 0);
            powerSpinImg.gameObject.SetActive(false);
        }

        UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
    }

    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode) {
        // Power mode without a player bonus leaves the badge as it is.
        if (powerSpinMode)
        {
            if (GameController.Instance.playerBonus)
            {
                powerSpinImg.gameObject.SetActive(true);
            }
        }
        else {
            powerSpinImg.gameObject.SetActive(false);
        }
    }

    public void ShowPowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
    {
        Debug.Log("show on spin");

        UIManager.Instance.FirstGame = false;
        powerSpinImg.gameObject.SetActive(false);
        previousPowerSpin = powerSpinMode;
        previousPowerValue = powerSpinValue;

        powerSpinImg.transform.localPosition = new Vector3(0, 0, 0);
        powerSpinImg.transform.localScale = new Vector3(1f, 1f, 1f);

        // Values 0 and 1 both use sprite 0 and value n uses n - 1, so 3 gives index 2; a value
        // past the array's end throws.
        powerSpinImg.sprite = powerValSprite[powerSpinValue == 0 ? 0 : powerSpinValue - 1];

        centerWheel.transform.GetChild(0).gameObject.SetActive(false);

        if (GameController.Instance.playerBonus) {
            if (powerSpinMode)
            {
                powerSpinImg.gameObject.SetActive(true);
            }
        }
        else {
            powerSpinImg.gameObject.SetActive(false);
        }
        
        powerSpinImg.color = new Color(255f, 255f, 255f, 255f);

        // int.MaxValue loops keep these tweens running until cancelled; ScalePowerModeOnSpin
        // cancels only the badge one, so the result text keeps pulsing until
        // ShowPowerModeAfterSpin.
        LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(0, 0, 0), 1f).setLoopPingPong(int.MaxValue);
        LeanTween.alpha(powerSpinImg.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong(int.MaxValue);
    }

    public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
    {
        UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0, 0, 0);
        LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());

        LeanTween.scale(powerSpinImg.gameObject, new Vector3(0.7f, 0.7f, 0.7f), 1f);
        LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(0, -95f, 0), 1f);

        powerSpinImg.sprite = powerValSprite[powerSpinValue == 0 ? 0 : powerSpinValue - 1];

        if (!powerSpinMode) {
            powerSpinImg.gameObject.SetActive(false);
        }
    }

    private void OnDestroy() {
        // coinPS is only destroyed if something has assigned it; nothing in this class does.
        if (coinPS) {
            Destroy(coinPS);
        }
    }

}
