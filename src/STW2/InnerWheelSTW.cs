/*
 * When called, logs and asks the WheelSTW two levels up to show the current power-spin value and
 * mode from UIManager.
 */
using UnityEngine;

namespace STW2
{

    public class InnerWheelSTW : MonoBehaviour
    {
        void OnXAnimComplete()
        {
            Debug.Log("spin complete");
            transform.parent.parent.GetComponent<WheelSTW>().ShowPowerModeOnSpin(UIManager.Instance.powerSpinValue,UIManager.Instance.powerSpinMode);
        }
    }
}
