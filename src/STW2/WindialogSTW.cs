/*
 * Fills in and shows the win popup. A power-spin multiplier above 1 shows a second layout with the
 * base win, total win and a multiplier image; otherwise a single total is shown. DisableDia hides
 * the popup and sets its scale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STW2
{
    public class WindialogSTW : MonoBehaviour
    {
        [Header("Normal")]
        public Text winTxt;

        public GameObject winDialog1;

        [Space]
        [Header("PowerSPin")]
        public Text winAmout;

        public Text totalWinAmout;

        public GameObject winDialog2;

        public Image powerSpinImage;

        public Sprite[] powerSpinImages;

        /// <summary>
        /// winChips must be integer text, since int.Parse throws on anything else. With "300" and
        /// powerSpin 3, the base shows 100, the total 300, and the sprite is index 2. The division
        /// is on integers, so "250" with 3 shows 83 as the base. "F" formats as fixed-point with
        /// the culture's default number of decimals.
        /// </summary>
        public void SetWinData(string winChips,int powerSpin)
        {
            if(powerSpin > 1)
            {
                winDialog1.SetActive(false);
                winDialog2.SetActive(true);
                winAmout.text = (int.Parse(winChips) / powerSpin).ToString("F");
                totalWinAmout.text = (int.Parse(winChips)).ToString("F");
                powerSpinImage.sprite = powerSpinImages[powerSpin == 0 ? 0 : (powerSpin - 1)];
            }
            else
            {
                winDialog1.SetActive(true);
                winDialog2.SetActive(false);
                winTxt.text = int.Parse(winChips).ToString("F");
            }          
 
        }
        public void DisableDia()
        {
            gameObject.SetActive(false);
            // Sets the scale back to 1 so the next showing starts at normal size.
            Resize();
        }

        public void EnableDialog(bool enable)
        {
            gameObject.SetActive(enable);
        }

        public void Resize()
        {
            gameObject.transform.localScale = new Vector3(1f,1f, 1f);
        }
    }
}
