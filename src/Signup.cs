using UnityEngine;

/// <summary>
/// The sign-up panel. It starts hidden: the login form is the first screen.
/// </summary>
public class Signup : MonoBehaviour
{
    public void Init()
    {
        gameObject.SetActive(false);
    }
}
