using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message box with one button. The button closes it, and quits the application when quitB is
/// set (the server has stopped and there is nothing left to do).
/// </summary>
public class AlertDialog : MonoBehaviour
{
    public Text messageTxt;
    public Button okBtn;
    [HideInInspector] public bool quitB;

    void Awake()
    {
        okBtn.onClick.AddListener(OnOkPressed);
    }

    public void SetText(string msg)
    {
        messageTxt.text = msg;
    }

    /// <summary>
    /// A dialog without its button stays until something else hides it.
    /// </summary>
    public void ButtonEnable(bool isEnable)
    {
        okBtn.gameObject.SetActive(isEnable);
    }

    public void OnOkPressed()
    {
        gameObject.SetActive(false);
        if (quitB)
        {
            Application.Quit();
        }
    }
}
