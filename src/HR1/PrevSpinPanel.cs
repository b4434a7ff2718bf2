/*
 * Writes the previous round's winning horse name and number, with a note that the next round
 * starts soon.
 */
namespace HR1
{
    using UnityEngine;

    public class PrevSpinPanel : MonoBehaviour
    {
        public UnityEngine.UI.Text msgTxt;

        public void UpdateMsg(HorseData horseData)
        {
            msgTxt.text = "" + "Previous Game Winner : " + horseData.name + " Horse NO: " + horseData.index + "\nPlease wait, Next round will start in few seconds...\t";
        }
    }
}
