using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login form's own parts: the remember-me toggle, the background behind its buttons and the
/// loader shown while a login request is out.
/// </summary>
public class Login : MonoBehaviour
{
    public Toggle rememberMe;
    public GameObject btnHolderBg;
    public GameObject loaderAnim;

    public void EnableBtnHolderBg(bool enable)
    {
        btnHolderBg.SetActive(enable);
    }

    public void PlayLoaderAnim()
    {
        loaderAnim.SetActive(true);
    }

    public void StopLoaderAnim()
    {
        loaderAnim.SetActive(false);
    }
}
