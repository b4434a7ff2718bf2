/*
 * Fills the recent-results strip: each slot shows the winning horse's name and number, the draw
 * time and a bonus image. The values come from the spin history keyed by slot index, with names
 * looked up in GameTez.horselist.
 */
namespace HR1
{
    using System.Collections.Generic;
    using UnityEngine;

    public class ScoreCard_TZ : MonoBehaviour
    {
        public Transform[] gamehistoryObjs;
        [Space]
        public Sprite[] bonusImages;
        public Sprite[] numberSprites;

        GameTez gameS => GetComponentInParent<GameTez>();

        /// <summary>
        /// Clears only the name and number texts; the draw time and the bonus image keep their
        /// values.
        /// </summary>
        public void Reset()
        {
            foreach (var item in gamehistoryObjs)
            {
                item.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "";
                item.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "";
            }
        }

        internal void ShowSpinHistory(Dictionary<int, GameUtils.SpinHistory> spinHistoryDict)
        {
            Debug.Log(spinHistoryDict.Count);
            for (int i = 0; i < gamehistoryObjs.Length; i++)
            {
                // luckyNo is a 1-based horse number, so "3" reads horselist[2]. The dictionary
                // needs a key for every slot from 0 to gamehistoryObjs.Length − 1.
                gamehistoryObjs[i].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = gameS.horselist[int.Parse(spinHistoryDict[i].luckyNo) - 1].name;
                gamehistoryObjs[i].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = int.Parse(spinHistoryDict[i].luckyNo).ToString();
                gamehistoryObjs[i].GetChild(3).GetComponent<UnityEngine.UI.Text>().text = spinHistoryDict[i].drawTime + "";
                gamehistoryObjs[i].transform.GetChild(2).gameObject.SetActive(true);

                if (Galnevio.GameController.Instance.playerBonus)
                {
                    // Bonus values 0 and 1 both show the first image, and any higher n shows image
                    // n − 1, e.g. 3 gives bonusImages[2]. Without the player bonus the first image
                    // always shows.
                    gamehistoryObjs[i].GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite = bonusImages[spinHistoryDict[i].bonusSpin == 0 ? 0: spinHistoryDict[i].bonusSpin-1];
                }
                else
                {
                    gamehistoryObjs[i].GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite = bonusImages[0];
                }
            }

        }
    }
}
