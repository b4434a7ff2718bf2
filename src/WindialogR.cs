/*
 * Writes a win amount, already formatted as a string, into the winTxt label.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindialogR : MonoBehaviour
{
    public Text winTxt;

    public void SetWinAmount(string winAmount)
    {
        winTxt.text = winAmount;
    }
}
