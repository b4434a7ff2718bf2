using System;
using UnityEngine;

namespace TFC1
{
    /// <summary>
    /// One wheel of equal slots, slot 0 under the pointer at rest. A digit names the slot to stop
    /// on: the outer wheel has the 6 card values, the inner wheel the 4 suits.
    /// </summary>
    public class Wheel_TFC : MonoBehaviour
    {
        /// <summary>
        /// Called with the digit when an animated turn stops. A field, not an event, so the owner
        /// can clear it.
        /// </summary>
        public Action<string> OnSpinComplete;
        public int slots;
        public float spinTime = 5f;

        public void Reset()
        {
            LeanTween.cancel(gameObject);
            transform.localEulerAngles = Vector3.zero;
        }

        /// <summary>
        /// Turns five full rounds and on to the slot, clockwise.
        /// </summary>
        public void StartRotation(string number)
        {
            LeanTween.rotateZ(gameObject, -(5 * 360 + Angle(number)), spinTime).setOnComplete(() => OnSpinComplete(number));
        }

        public void StartRotationImmediate(string number)
        {
            LeanTween.cancel(gameObject);
            transform.localEulerAngles = new Vector3(0, 0, -Angle(number));
        }

        float Angle(string number)
        {
            return int.Parse(number) * 360f / slots;
        }
    }
}
