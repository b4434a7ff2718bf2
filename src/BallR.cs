using UnityEngine;

/// <summary>
/// WheelR1's ball. While enabled it circles the wheel's centre (its parent) at speed degrees a
/// second on a circle of the given radius, rolling at spin degrees a second. WheelR1 slows it in
/// three stages, the last on the ring of the slots.
/// </summary>
public class BallR : MonoBehaviour
{
    float speed;
    float spin;
    float radius;

    public void SetballParameters(float speed, float spin, float radius)
    {
        this.speed = speed;
        this.spin = spin;
        this.radius = radius;
    }

    void Update()
    {
        Vector3 centre = transform.parent.position;
        Vector3 direction = (transform.position - centre).normalized;
        transform.position = centre + Quaternion.Euler(0, 0, speed * Time.deltaTime) * direction * radius;
        transform.Rotate(Vector3.forward, spin * Time.deltaTime);
    }
}
