/*
 * Holds the chips and the shared highlight marker. Awake sets the marker's visibility from
 * showHighlight. The class can select a chip by index or deselect all chips, which
 * BetChipAB.SelectChip does before marking itself.
 */
using UnityEngine;

namespace SELTEVIO
{

    public class BetChipControllerAB : MonoBehaviour
    {
        public BetChipAB[] betChips;
        [Space]
        public int curSelectedChip = 0;
        public Transform chipHighlight;
        [Space]
        public bool showHighlight = false;

        private void Awake()
        {
            if (!showHighlight)
                chipHighlight.gameObject.SetActive(false);
            else
                chipHighlight.gameObject.SetActive(true);
        }
        public void SelectChip(int index)
        {
            // index must lie within betChips or the array access throws.
            betChips[index].SelectChip();
        }

        internal void ResetChips()
        {
            foreach(BetChipAB betChip in betChips)
            {
                betChip.ResetChip();
            }
        }

        internal void DisableChips(bool enable)
        {
            foreach (BetChipAB betChip in betChips)
            {
                betChip.EnableButton(enable);
            }
        }
    }
}
