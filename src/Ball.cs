using UnityEngine;

/// <summary>
/// WheelRT's ball: once WheelRT hands it the winning slot, it stays on that slot as the wheel turns.
/// </summary>
public class Ball : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target)
        {
            transform.position = target.position;
        }
    }
}
