/*
 * Drives the centre wheel's Animator and the power-spin image around a spin. Awake caches the
 * Animator from centerWheel and starts its idle state; StartCenterWheelRotation cross-fades with
 * zero duration and StopCenterWheelRotation plays the given clip. The power-spin methods pick a
 * sprite from powerValSprite by spin value, tween the image's scale, position and alpha with
 * LeanTween, and show it only when the game controller reports playerBonus and power mode is on.
 * CancelTweens and ShowPowerModeOnReset return things to their rest state.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelJJ : MonoBehaviour
{
    public Sprite[] powerValSprite;
    public ParticleSystem centreWheelHit { get; set; }
    public ParticleSystem coinPS { get; set; }

    private bool firstRun;
    public GameObject centerWheel;
    public GameObject coinPSPrefab;

    public Image powerSpinImg;

    private Animator animator;

    private void Awake()
    {
        animator = centerWheel.GetComponent<Animator>();
        firstRun = true;
        animator.Play("idle");
    }

    public void StartCenterWheelRotation(string clip)
    {
        animator.CrossFade(clip, 0);
    }

    public void StopCenterWheelRotation(string clip)
    {
        animator.Play(clip);
    }

    /// <summary>
    /// Stops the image's tweens, hides it, and puts it back at local (-15, 65) with scale 1.
    /// GameJJ2 then moves it to the origin instead.
    /// </summary>
    public void CancelTweens()
    {
        LeanTween.cancel(powerSpinImg.gameObject);
        powerSpinImg.gameObject.SetActive(false);

        powerSpinImg.transform.localPosition = new Vector3(-15, 65, 0);
        powerSpinImg.transform.localScale = new Vector3(1, 1, 1);

        GameUtils.GameType gameType = UIManager.Instance.gameType;
        if(gameType == GameUtils.GameType.GameJJ2)
        {
            powerSpinImg.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    public void ThrowCoins()
    {
        
    }

    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode)
    {
        
    }

    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode)
    {
        
    }

    /// <summary>
    /// Closes the panel through UIManager and hides the coin particle object when one has been
    /// assigned.
    /// </summary>
    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode)
    {
        UIManager.Instance.OpenPanel(false);
        if (coinPS)
        {
            coinPS.gameObject.SetActive(false);
        }
    }

    public void ShowPowerModeOnSpin(bool powerSpinMode, int powerSpinValue)
    {
        powerSpinImg.gameObject.SetActive(false);
        LeanTween.cancel(this.powerSpinImg.rectTransform);
        if (powerSpinMode)
        {
            // Values 0 and 1 both select index 0, and any other value n selects n - 1, so 3 picks
            // index 2. powerSpinValue must not exceed powerValSprite.Length.
            powerSpinImg.sprite = powerValSprite[powerSpinValue == 0 ? 0 : (powerSpinValue - 1)];
        }
        else
        {
            powerSpinImg.sprite = powerValSprite[0];
        }

        LeanTween.scale(powerSpinImg.rectTransform, new Vector3(1, 1, 1), .1f);

        GameUtils.GameType gameType = UIManager.Instance.gameType;
        // Only GameJJ and GameJJ2 move the image; other game types keep its position.
        switch (gameType)
        {
            case GameUtils.GameType.GameJJ:
                LeanTween.moveLocalY(powerSpinImg.gameObject, 65, .1f);
                break;
            case GameUtils.GameType.GameJJ2:
                LeanTween.moveLocalY(powerSpinImg.gameObject, -50, 65);
                break;
        }
        LeanTween.alpha(powerSpinImg.gameObject, 1, .1f);
        // Visibility is settled after the tweens start. The image is shown only with both
        // playerBonus and power mode; otherwise it stays hidden from the first line.
        if (Galnevio.GameController.Instance.playerBonus)
        {
            if (powerSpinMode)
            {
                powerSpinImg.gameObject.SetActive(true);
            }
        }
        else
        {
            powerSpinImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Copies of the last arguments passed to ScalePowerModeOnSpin.
    /// </summary>
    bool prevSpinMode;
    int prevSpinValue;
    /// <summary>
    /// Uses the same sprite choice as ShowPowerModeOnSpin. It places UIManager.ResultJJ per game
    /// type; for GameJJ2 the y position depends on power mode (65 with it, 27 without). The image
    /// then shrinks to 0.4 and moves down over 0.3 seconds.
    /// </summary>
    public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
    {
        prevSpinMode = powerSpinMode;
        prevSpinValue = powerSpinValue;
        LeanTween.cancel(powerSpinImg.rectTransform);
        powerSpinImg.gameObject.SetActive(false);
        if (powerSpinMode)
        {
            powerSpinImg.sprite = powerValSprite[powerSpinValue == 0 ? 0 : (powerSpinValue - 1)];
            switch (UIManager.Instance.gameType)
                {
                    case GameUtils.GameType.GameJJ:
                        UIManager.Instance.ResultJJ.localPosition = new Vector3(0, -40, 0);
                        break;
                    case GameUtils.GameType.GameJJ2:
                        UIManager.Instance.ResultJJ.localPosition = new Vector3(0, 65, 0);
                        break;
                }
        }
        else
        {
            powerSpinImg.sprite = powerValSprite[0];
            switch (UIManager.Instance.gameType)
            {
                case GameUtils.GameType.GameJJ:
                    UIManager.Instance.ResultJJ.localPosition = new Vector3(0, -40, 0);
                    break;
                case GameUtils.GameType.GameJJ2:
                    UIManager.Instance.ResultJJ.localPosition = new Vector3(0, 27, 0);
                    break;
            }
        }
        

        if (Galnevio.GameController.Instance.playerBonus)
        {
            if (powerSpinMode)
            {
                powerSpinImg.gameObject.SetActive(true);
            }
        }
        else
        {
            powerSpinImg.gameObject.SetActive(false);
        }


        LeanTween.cancel(this.powerSpinImg.rectTransform);
        powerSpinImg.color = new Color(255, 255, 255, 255);

        LeanTween.scale(powerSpinImg.GetComponent<RectTransform>(), new Vector3(.4f, .4f, .4f), .3f);
        switch (UIManager.Instance.gameType)
        {
            case GameUtils.GameType.GameJJ:
                LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(0, -130, 0), .3f);
                break;
            case GameUtils.GameType.GameJJ2:
                LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(0, -55, 0), .3f);
                break;
        }

    }

    /// <summary>
    /// coinPS is set from outside; its GameObject is destroyed together with the wheel.
    /// </summary>
    private void OnDestroy()
    {
        if (coinPS != null)
        {
            Destroy(coinPS.gameObject);
        }
    }
}
