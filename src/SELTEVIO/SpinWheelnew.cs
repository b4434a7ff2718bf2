using UnityEngine;

namespace SELTEVIO
{
    /// <summary>
    /// One ring of the wheel, digits 0-9 a tenth of a turn apart: digit d is at the pointer at
    /// d * 36 degrees. temp holds the digit GameAB turns it to.
    /// </summary>
    public class SpinWheelnew : MonoBehaviour
    {
        public int temp;

        /// <summary>
        /// Five turns on to the digit. The mid ring (2) stops after 6 s and the inner ring (3)
        /// after 7 s, before GameAB's Highlight shows their digits at 6 s and 7.6 s.
        /// </summary>
        public void startRotation(string number, int wheelIndex)
        {
            LeanTween.cancel(gameObject);
            LeanTween.rotateZ(gameObject, 1800 + int.Parse(number) * 36, 4 + wheelIndex);
        }

        public void startRotationImmediate(string number, int wheelIndex)
        {
            LeanTween.cancel(gameObject);
            transform.localEulerAngles = new Vector3(0, 0, int.Parse(number) * 36);
        }
    }
}
