using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen controller of Double Chance: Triple Chance's game without the triple tabs, on single
/// seats "0".."9" and double seats "00".."99". The two-digit lucky number shows on WheelDC and on
/// the highlight's middle and inner rings.
/// </summary>
public class GameDCPrint : Game
{
    public WheelDC wheelDC;

    public Text HandIDTxt { get { return txtRoomID; } }

    protected override void InitWheel()
    {
    }

    protected override void StartWheel()
    {
        wheelDC.StartCenterWheelRotation("XAnim");
        wheelDC.centerWheel.GetComponent<Animator>().CrossFade("XAnim", 0);
    }

    protected override void ShowLucky(string lucky)
    {
        highlight.midHighlight.transform.GetChild(0).GetComponent<Text>().text = lucky.Substring(0, 1);
        highlight.innerHighlight.transform.GetChild(0).GetComponent<Text>().text = lucky.Substring(1);
        highlight.midHighlight.SetActive(true);
        highlight.innerHighlight.SetActive(true);
        highlight.PlayHighlightAnim();
        wheelDC.ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
    }

    protected override void ThrowCoins()
    {
        wheelDC.ThrowCoins();
    }

    /// <summary>
    /// There are no tabs to clear.
    /// </summary>
    public override void ResetInplayBets()
    {
    }
}
