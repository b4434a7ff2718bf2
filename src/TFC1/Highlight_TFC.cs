using UnityEngine;

namespace TFC1
{
    /// <summary>
    /// The frames that mark each wheel's result. A wheel stops with its result under the pointer,
    /// where its frame sits.
    /// </summary>
    public class Highlight_TFC : MonoBehaviour
    {
        public GameObject outerHighlight;
        public GameObject innerHighlight;

        public void ResetResult()
        {
            outerHighlight.SetActive(false);
            innerHighlight.SetActive(false);
        }

        /// <summary>
        /// wheelNo 1 is the outer (value) wheel, 2 the inner (suit) wheel.
        /// </summary>
        public void ShowResult(int wheelNo, string winNumber)
        {
            (wheelNo == 1 ? outerHighlight : innerHighlight).SetActive(true);
        }
    }
}
