/*
 * Lazily found singleton whose image fill shrinks as the passed count grows.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    private static Timer timer;
    public static Timer Instance {
        get {
            if (timer == null) {
                timer = FindObjectOfType<Timer>();
            }
            return timer;
        }
    }

    /// <summary>
    /// Update image timer
    /// </summary>
    /// <param name="timer"></param>
    public void updateImageTimer(int timer) {

        // The fill is (90 - timer) / 90: a timer of 0 gives a full image, 45 gives half, and 90
        // gives an empty one.
        float localTimer = 90 - timer;
        gameObject.GetComponent<Image>().fillAmount = (localTimer) / 90;
    }


}
