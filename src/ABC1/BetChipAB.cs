/*
 * Chip-selector buttons for the betting table. Hovering enlarges a chip that is not selected.
 * Clicking makes it the single selected chip: every sibling is reset, this chip's value becomes
 * GameAB.curChip, GameAB's remove mode is turned off, and GameAB's shared highlight object moves
 * under this chip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ABC1
{
    public class BetChipAB : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>
        /// Value passed to SelectChip when this chip is left-clicked.
        /// </summary>
        public int chips;
        public Transform dummyChipHighliht;
        public bool selected { get; set; }

        GameAB gameS
        {
            get
            {
                return GetComponentInParent<GameAB>();
            }
        }
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // A selected chip keeps its enlarged scale, so hover enter and exit leave it alone.
            if (!selected)
            {
                transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            }
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
               SelectChip(chips);
            }
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            if (!selected)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        /// <summary>
        /// Sets selection from the chip's own state rather than the chip value, so a call with any
        /// value still marks this chip as the one selected. All siblings are reset to scale 1,
        /// including non-chip children, but only those with a BetChipAB get selected cleared.
        /// </summary>
        public void SelectChip(int chip)
        {
            gameS.PlayMusic(GameUtils.Music.CHIPS);
            int noOfChips = transform.parent.childCount;
            for(int i=0;i<noOfChips;i++)
            {
                transform.parent.GetChild(i).transform.localScale = new Vector3(1f, 1f, 1f);
                if(transform.parent.GetChild(i).GetComponent<BetChipAB>())
                {
                    transform.parent.GetChild(i).GetComponent<BetChipAB>().selected = false;
                }
            }
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            gameS.removeMode = false;
            gameS.curChip = chip;
            selected = true;
            gameS.chipHighLight.SetActive(true);
            gameS.chipHighLight.transform.SetParent(transform);
            // Being the first sibling makes the highlight draw behind the chip's other children in
            // the UI.
            gameS.chipHighLight.transform.SetAsFirstSibling();
            gameS.chipHighLight.transform.localPosition = Vector3.zero;
            gameS.chipHighLight.transform.localScale = new Vector3(1f, 1f, 1f);
          
        }

    }
}
