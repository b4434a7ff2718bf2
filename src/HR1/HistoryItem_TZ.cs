/*
 * Fills one row of the history list from a History record: serial number, game ID, stake and win.
 * InfoPanel_TZ creates one row per record and passes serial numbers starting at 1.
 */
namespace HR1
{
    using UnityEngine;
    using UnityEngine.UI;

    public class HistoryItem_TZ : MonoBehaviour
    {
        public UnityEngine.UI.Text sNoTxt;
        public UnityEngine.UI.Text gameIDTxt;
        public UnityEngine.UI.Text playTxt;
        public UnityEngine.UI.Text winTxt;

        private InfoPanel_TZ infoPanel => GetComponentInParent<InfoPanel_TZ>();

        public void UpdateHistory(int sNo, History gameHistroy)
        {
            sNoTxt.text = sNo.ToString();
            gameIDTxt.text = gameHistroy.gameId;
            playTxt.text = gameHistroy.bet.ToString();
            winTxt.text = gameHistroy.win.ToString();
        }

        public void selectButton()
        {
            var m_name = transform.name;
        }
    }
}
