/*
 * Holds the row of chip buttons and the selection state they share (selected chip value and
 * highlight marker), which each BetChip_TZ reads and writes through the parent GameTez.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HR1
{
    public class BetChipController_TZ : MonoBehaviour
    {
        public BetChip_TZ[] betChips;

        [Space]
        public int curSelectedChip;
        public Transform chipHighlight;

        [Space]
        public bool showHighlight;

        GameTez gameS
        {
            get
            {
                return transform.GetComponentInParent<GameTez>();
            }
        }

        void Awake()
        {
            // The marker is visible only when showHighlight is set; chips then move it onto
            // themselves instead of enlarging.
            if (!showHighlight)
                chipHighlight.gameObject.SetActive(false);
            else
                chipHighlight.gameObject.SetActive(true);
        }

        public void SelectChip(int index)
        {
            gameS.PlayMusic(GameUtils.Music.CHIPS);
            // index is a position in betChips, but the chip then stores its chipValue, not this
            // index, in curSelectedChip.
            betChips[index].SelectChip();
        }

        internal void ResetChips()
        {
            foreach (BetChip_TZ chip in betChips)
            {
                chip.ResetChip();
            }
        }

        internal void DisableChips(bool enable)
        {
            foreach (BetChip_TZ chip in betChips)
            {
                chip.EnableButton(enable);
            }
        }
    }

}
