namespace HR1
{
    using UnityEngine;

    public class ResultBoardObj : MonoBehaviour
    {
        public UnityEngine.UI.Image horseBadge;
        public UnityEngine.UI.Text horseIndex;
        public UnityEngine.UI.Text horseNameTxt;
        public UnityEngine.UI.Text horseBetTxt;

        UnityEngine.UI.Image objBG => GetComponent<UnityEngine.UI.Image>();
        /// <summary>
        /// Sets the background and badge and writes the number, name and stake text for one
        /// ranked row.
        /// </summary>
        public void UpdateData(Sprite bg, Sprite badge, int index, string hName, string hIndex, int betAmount)
        {
            objBG.sprite = bg;
            horseBadge.sprite = badge;
            horseIndex.text = hIndex;
            horseNameTxt.text = hName;
            horseBetTxt.text = betAmount.ToString();
        }

        /// <summary>
        /// Shows the given sprites and the placeholders "-", "Getting Ready..." and a zero stake
        /// until ranking starts.
        /// </summary>
        public void Reset(Sprite bg, Sprite badge)
        {
            objBG.sprite = bg;
            horseBadge.sprite = badge;
            horseIndex.text = "-";
            horseNameTxt.text = "Getting Ready...";
            horseBetTxt.text = "0";
        }
    }
}
