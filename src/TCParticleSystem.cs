/*
 * A MonoBehaviour whose Start is empty; it adds no behaviour.
 */
using UnityEngine;

public class TCParticleSystem : MonoBehaviour
{
    void Start()
    {
    }
}
