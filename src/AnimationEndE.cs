/*
 * Deactivates the GameObject it sits on whenever DisableObject is called.
 */
using UnityEngine;

public class AnimationEndE : MonoBehaviour
{
    public void DisableObject()
    {
        gameObject.SetActive(false);
    }
}
