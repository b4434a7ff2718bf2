/*
 * OnXAnimComplete passes UIManager's power spin value and mode to the wheel component for the
 * current game type. That component is found on the parent object, or on the grandparent for the
 * S2W games. ABC1, TFC1 and any game type not listed do nothing. For each branch, GetComponent
 * returns null when the expected wheel component is missing, and the call after it then throws.
 */
using UnityEngine;
using Galnevio;

public class InnerWheel : MonoBehaviour {
    void OnXAnimComplete()
    {
        GameController galnevioGameController = GameController.Instance;
        switch (UIManager.Instance.gameType) {
            case GameUtils.GameType.TRIPLE_CHANCE:

                Wheel wheel = transform.parent.GetComponent<Wheel>();
                wheel.ShowPowerModeOnSpin(UIManager.Instance.powerSpinValue, UIManager.Instance.powerSpinMode);
                break;

            case GameUtils.GameType.DOUBLE_CHANCE:
                WheelDC wheelDC = transform.parent.GetComponent<WheelDC>();
                wheelDC.ShowPowerModeOnSpin(UIManager.Instance.powerSpinValue, UIManager.Instance.powerSpinMode);
                break;

                case GameUtils.GameType.GameS2W:
                    case GameUtils.GameType.GameS2W2:
                        // The S2W wheels sit two levels up, not one.
                        STW2.WheelSTW wheelSTW2=transform.parent.parent.GetComponent<STW2.WheelSTW>();
                        wheelSTW2.ShowPowerModeOnSpin(UIManager.Instance.powerSpinValue, UIManager.Instance.powerSpinMode);
                        break;
                        case GameUtils.GameType.GameJJ:
                        case GameUtils.GameType.GameJJ16C:
            case GameUtils.GameType.GameJJ2:
            case GameUtils.GameType.GameJJ52C:
                WheelJJ wheelJJ=transform.parent.GetComponent<WheelJJ>();
                    // The JJ wheel takes mode before value, the reverse of the other wheels.
                    wheelJJ.ShowPowerModeOnSpin(UIManager.Instance.powerSpinMode,UIManager.Instance.powerSpinValue);
                    break;
                    case GameUtils.GameType.ABC1:
                        case GameUtils.GameType.TFC1:
						break;

        }
    }
}
