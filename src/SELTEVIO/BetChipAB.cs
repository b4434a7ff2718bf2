/*
 * Represents one selectable chip denomination. Clicking deselects every chip through the
 * controller, stores this chip's value as curSelectedChip and leaves remove mode. It then starts
 * an endless spin on the first child and moves the shared highlight onto the chip. While selected,
 * Update keeps the highlight at the chip's local position. ResetChip clears the selection and
 * stops the spin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SELTEVIO
{

    public class BetChipAB : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Copied into curSelectedChip when this chip is selected.
        /// </summary>
        public int chips;
        public bool isSelected { get; set; }
        private GameAB gameS { get { return GetComponentInParent<GameAB>(); } }
        // Start is called before the first frame update
        void Start()
        {
            GetComponent<Button>().onClick.AddListener(()=> {
               SelectChip();
            });
        }

        // Update is called once per frame
        void Update()
        {
            if (isSelected)
            {
                // Runs every frame, so the highlight follows the chip if it moves.
                gameS.betChipsController.chipHighlight.localPosition = this.transform.localPosition;
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {

        }

        public void Down()
        {
            transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        }

        public void Up()
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // A selected chip keeps its scale when the pointer leaves.
            if (!isSelected)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }            
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        }

        public void SelectChip()
        {
            // Deselecting all chips first, this one included, leaves exactly one chip spinning and
            // selected.
            gameS.betChipsController.ResetChips();
            
                gameS.betChipsController.curSelectedChip = chips;
                transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                gameS.removeMode = false;
                if (gameS.seatBetDict.Count > 0)
                {
                    gameS.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
                }
            gameS.PlayMusic(GameUtils.Music.CHIPS);
            // Turns the first child 360 degrees every 8 seconds; loop count -1 repeats until
            // ResetChip cancels the tween.
            LeanTween.rotateAroundLocal(transform.GetChild(0).gameObject, Vector3.back, 360, 8).setLoopCount(-1);
            // Overrides the 0.95 scale set above, so a selected chip ends at full size.
            transform.localScale = new Vector3(1f, 1f, 1f);
            gameS.betChipsController.chipHighlight.gameObject.SetActive(true);
            gameS.betChipsController.chipHighlight.position = transform.position;
            isSelected = true;
        }
        internal void ResetChip()
        {
            isSelected = false;
            transform.localScale = new Vector3(1f, 1f, 1f);
            LeanTween.cancel(transform.GetChild(0).gameObject);
        }
        public void EnableButton(bool enable)
        {
        }
    }
}
