/*
 * Hides the countdown panel when OnAnimComplete is called.
 */
namespace HR1
{
    using UnityEngine;

    public class RaceCountDownPanel : MonoBehaviour
    {
        public void OnAnimComplete()
        {
            gameObject.SetActive(false);
        }
    }
}
