using Galnevio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The report tab of the info panel: the chips the player played and won in the rounds of
/// GameController.gameHistoryList, the page the history tab loaded last.
/// </summary>
public class Report : MonoBehaviour
{
    public Text playedTxt, wonTxt;

    /// <summary>
    /// Sums the list again on every press. InfoPanel passes false; the argument is not read.
    /// </summary>
    public void OnReportPressed(bool history)
    {
        int played = 0, won = 0;
        foreach (History round in GameController.Instance.gameHistoryList)
        {
            played += round.bet;
            won += round.win;
        }
        playedTxt.text = played.ToString();
        wonTxt.text = won.ToString();
    }
}
