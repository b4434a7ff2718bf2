/*
 * Fills one history row from the given values and destroys it when closed.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class LastGameHistory : MonoBehaviour
{
    public Text timeTxt;
    public Text betAmtTxt;
    public Text winAmtTxt;
    public Text spinTxt;
    

    public void SetData(string time, int betAmt, int winAmt, string spin)
    {
        string format = "ddd MMM dd HH:mm:ss CEST yyyy";
        // The input must match this exact pattern, including the literal zone letters, or
        // ParseExact throws a FormatException. The output uses month/day/year with 24-hour time.
        timeTxt.text = DateTime.ParseExact(time, format, CultureInfo.InvariantCulture).ToString("MM/dd/yyyy HH:mm:ss");
        betAmtTxt.text = betAmt.ToString();
        winAmtTxt.text = winAmt.ToString();
        spinTxt.text = spin;
    }

    public void OnClose()
    {
        Destroy(this.gameObject);
    }
}
