/*
 * Pops up the win panel with the won chip count in both texts and hides it again four seconds
 * later.
 */
using Galnevio;
using UnityEngine;
using UnityEngine.UI;

namespace TFC1
{
    public class Windialog_TFC : MonoBehaviour
    {
        public Text winTxt, winSingleTxt;
        public void SetWinData(int winChips, GameUtils.TotalWinAmount totalWin)
        {
            gameObject.SetActive(true);
            winTxt.text = winChips.ToString();
            winSingleTxt.text = winChips.ToString();
            // Invoke finds DisablePanel by name, so renaming that method breaks the auto-hide.
            Invoke("DisablePanel", 4.0f);
        }

        internal void DisablePanel()
        {
            gameObject.SetActive(false);
        }
    }
}
