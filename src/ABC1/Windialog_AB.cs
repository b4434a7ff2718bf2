/*
 * Shows a win amount in a popup. One second later it grows to 1.1 in 0.65 s and settles at 1 in
 * 0.1 s. After two more seconds it shrinks over 0.5 s and deactivates.
 */
using UnityEngine;
using UnityEngine.UI;
namespace ABC1
{
    public class Windialog_AB : MonoBehaviour
{
    public Text winTxt;
    public Text winSingleTxt;

    public void SetWinData(int winChips)
    {
        gameObject.SetActive(true);
        transform.localScale = new Vector3(0, 0, 0);
        winTxt.text = winChips.ToString();
        // Invoke finds ShowPanel and DisablePanel by name, so renaming either breaks the sequence.
        Invoke("ShowPanel", 1f);
    }

    void ShowPanel()
    {
        LeanTween.scale(gameObject, new Vector3(1.1f, 1.1f, 1.1f), 1f * 0.65f).setOnComplete(() => {
            LeanTween.scale(gameObject, new Vector3(1, 1, 1), 1f * 0.1f);
            Invoke("DisablePanel", 2f);
        });
    }

    internal void DisablePanel()
    {
        LeanTween.scale(gameObject, new Vector3(0, 0, 0), 1f * 0.5f).setOnComplete(() => gameObject.SetActive(false));
    }


}
}
