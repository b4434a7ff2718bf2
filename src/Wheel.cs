/*
 * Controls the power-spin badge and coin effect around the wheel. The power-mode methods pick a
 * badge sprite from powerValSprite by the power value. They show the badge only when the player
 * bonus and power mode are both on, and the Show methods also hide it for values below 2. The
 * badge and result text are moved with LeanTween, cancelling earlier tweens first. ThrowCoins
 * plays the coin particle system with its sound, and OnDestroy destroys that system's object.
 */
using Galnevio;
using System;
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public GameObject centerWheel;

    public Sprite[] powerValSprite;

    public UnityEngine.UI.Image powerSpinImg;
    public GameObject coinPSPrefab;
    /// <summary>
    /// Played by ThrowCoins and destroyed together with this component.
    /// </summary>
    public ParticleSystem coinPS { get; set; }

    bool prevSpinMode;
    int prevSpinValue;

    void Awake()
    {
        // Sets UIManager.FirstGame as soon as the wheel object awakes.
        UIManager.Instance.FirstGame = true;
    }

    public void StartCenterWheelRotation(string clip)
    {
        // Hides the wheel's first child and stops badge and result text tweens before a spin.
        this.centerWheel.transform.GetChild(0).gameObject.SetActive(false);
        LeanTween.cancel(this.powerSpinImg.GetComponent<RectTransform>());
        LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);

    }

    public void StopCenterWheelRotation(string clip)
    {
    }

    public void CancelTweens()
    {
        this.powerSpinImg.gameObject.SetActive(false);
        LeanTween.cancel(this.powerSpinImg.gameObject);
    }

    public void ThrowCoins()
    {
        coinPS.gameObject.SetActive(true);
        coinPS.Play();
        AudioManager.Instance.PlayEffects(GameUtils.Effects.COIN_ANIMATION);
    }

    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode)
    {
        this.powerSpinImg.gameObject.SetActive(false);
    }

    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode)
    {
        LeanTween.cancel(this.powerSpinImg.GetComponent<RectTransform>());
        LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);

        // Result text is shown at full scale and centred when the badge is shown in power mode or
        // when there is no player bonus.
        UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
        UIManager.Instance.GetResultTxt().transform.localScale = new Vector3(1f, 1f, 1f);

        if (Galnevio.GameController.Instance.playerBonus)
        {
            if (powerSpinMode)
            {
                this.powerSpinImg.gameObject.SetActive(true);
                UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        else
        {
            this.powerSpinImg.gameObject.SetActive(false);
            UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0, 0, 0);
        }

        // A value below 2 hides the badge whatever the other flags are.
        if (powerSpinValue < 2)
        {
            this.powerSpinImg.gameObject.SetActive(false);
        }
    }

    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode)
    {

    }

    public void ShowPowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
    {
        Debug.Log("showOnspin");
        this.prevSpinMode = powerSpinMode;
        this.prevSpinValue = powerSpinValue;

        LeanTween.cancel(this.powerSpinImg.rectTransform);

        this.powerSpinImg.gameObject.SetActive(false);

        if (powerSpinMode)
        {
            // Sprite index is value minus one, with 0 also mapped to index 0, e.g. value 3 picks
            // powerValSprite[2].
            this.powerSpinImg.sprite = this.powerValSprite[powerSpinValue == 0 ? 0 : powerSpinValue - 1];
        }
        else
        {
            this.powerSpinImg.sprite = this.powerValSprite[0];
        }

        // Brings the badge back to full size, local y 0 and full opacity over 0.1 seconds.
        LeanTween.scale(this.powerSpinImg.rectTransform, new Vector3(1f, 1f, 1f), 0.1f);
        LeanTween.moveLocalY(this.powerSpinImg.gameObject, 0f, 0.1f);
        LeanTween.alpha(this.powerSpinImg.gameObject, 1f, 0.1f);

        if (Galnevio.GameController.Instance.playerBonus)
        {
            if (powerSpinMode)
            {
                this.powerSpinImg.gameObject.SetActive(true);
            }
        }
        else
        {
            this.powerSpinImg.gameObject.SetActive(false);
        }

        if (powerSpinValue < 2)
        {
            this.powerSpinImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets sprite and visibility from bonus and mode as ShowPowerModeOnSpin does, without its
    /// below-2 check. It then shrinks the badge to 0.4 scale and moves it 80 units down over 0.3
    /// seconds.
    /// </summary>
    public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
    {
        LeanTween.cancel(this.powerSpinImg.rectTransform);

        if (powerSpinMode)
        {
            this.powerSpinImg.sprite = this.powerValSprite[powerSpinValue == 0 ? 0 : powerSpinValue - 1];
        }
        else
        {
            this.powerSpinImg.sprite = this.powerValSprite[0];
        }


        if (Galnevio.GameController.Instance.playerBonus)
        {
            if (powerSpinMode)
            {
                this.powerSpinImg.gameObject.SetActive(true);
            }
        }
        else
        {
            this.powerSpinImg.gameObject.SetActive(false);
        }

        LeanTween.cancel(this.powerSpinImg.rectTransform);
        this.powerSpinImg.color = new Color(255f, 255f, 255f, 255f);
        LeanTween.scale(this.powerSpinImg.GetComponent<RectTransform>(), new Vector3(0.4f, 0.4f, 0.4f), 0.3f);
        LeanTween.moveLocal(this.powerSpinImg.gameObject, new Vector3(0, -80f, 0), 0.3f);
    }

    /// <summary>
    /// Destroys the particle object along with the wheel when one was assigned.
    /// </summary>
    private void OnDestroy()
    {
        if (this.coinPS != null)
        {
            UnityEngine.Object.Destroy(this.coinPS.gameObject);
        }
    }
}
