/*
 * Shows the live standings. During a race, TrackController passes every horse with its rank each
 * frame, and the row at that rank gets the horse's badge, number, name and stake. A staked horse
 * gets the winner background at rank 0 and the loser background at other ranks; an unstaked horse
 * gets the normal background.
 */
namespace HR1
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ResultBoard_TZ : MonoBehaviour
    {
        public ResultBoardObj[] resultObjs;
        [Space]
        public Sprite normalSprite;
        public Sprite winnerSprite;
        public Sprite losserSprite;

        [Space]
        public Sprite normalBadgeSprite;

        /// <summary>
        /// index is the rank and must be below resultObjs.Length.
        /// </summary>
        public void UpdateResultData(HorsePos data, int index)
        {
            if(data.horse.totalBetAmount > 0)
            {
                if (index == 0)
                {
                    resultObjs[index].UpdateData(winnerSprite, data.horse.horseData.badgeBG, index, data.horse.horseData.name, data.horse.horseIndex, data.horse.totalBetAmount);
                }
                else
                {
                    resultObjs[index].UpdateData(losserSprite, data.horse.horseData.badgeBG,index, data.horse.horseData.name, data.horse.horseIndex, data.horse.totalBetAmount);
                }
            }
            else
            {
                resultObjs[index].UpdateData(normalSprite, data.horse.horseData.badgeBG, index, data.horse.horseData.name, data.horse.horseIndex, data.horse.totalBetAmount);
            }
        }

        /// <summary>
        /// Returns every row to the normal background and badge with placeholder text.
        /// </summary>
        public void Reset()
        {
            foreach (var item in resultObjs)
            {
                item.Reset(normalSprite, normalBadgeSprite);
            }
        }
    }
}
