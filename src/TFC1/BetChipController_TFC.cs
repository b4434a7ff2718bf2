/*
 * Holds the chip buttons and the value of the chosen chip. At start it shows or hides the shared
 * highlight marker according to showHighlight.
 */
using UnityEngine;
namespace TFC1 {
    public class BetChipController_TFC : MonoBehaviour
    {
        public BetChip_TFC[] betChips;
        [Space]
        public int curSelectedChip;
        public Transform chipHighlight;
        [Space]
        public bool showHighlight;
        void Awake()
        {
            if (!showHighlight)
            {
                chipHighlight.gameObject.SetActive(false);
            }
            else
            {
                chipHighlight.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Forwards to that chip's own SelectChip. index must be within betChips.
        /// </summary>
        public void SelectChip(int index)
        {
            betChips[index].SelectChip();
        }

        internal void ResetChips()
        {
            foreach (var chips in betChips)
            {
                chips.ResetChip();
            }
        }
    }

}
