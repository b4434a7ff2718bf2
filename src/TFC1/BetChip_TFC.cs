/*
 * Makes each chip button select itself when clicked. It clears every chip's selection through the
 * parent game's chip controller, stores its own value as the current chip, and marks itself. With
 * highlighting on, it moves the shared highlight onto itself; with highlighting off, it enlarges
 * itself. Update keeps the highlight following the selected chip while it moves.
 */
using UnityEngine;
using UnityEngine.UI;
using GameUtils;

namespace TFC1
{
    [RequireComponent(typeof(Button))]
    public class BetChip_TFC : MonoBehaviour
    {
        public bool isSelected;
        public int chipValue;
        /// <summary>
        /// This parent search runs on every access, so the chip must sit under a GameTFC in the
        /// hierarchy.
        /// </summary>
        GameTFC gameS { get { return transform.GetComponentInParent<GameTFC>(); } }
        private void Awake()
        {
            // Earlier runtime listeners are removed before adding, which leaves a single
            // SelectChip call per click.
            GetComponent<Button>().onClick.RemoveAllListeners();
            GetComponent<Button>().onClick.AddListener(SelectChip);
        }
        public void SelectChip()
        {
            // Resetting first clears isSelected and returns the 1.1 scale to 1 on the previously
            // selected chip.
            gameS.betChipsController.ResetChips();
            gameS.betChipsController.curSelectedChip = chipValue;
            gameS.PlayMusic(Music.CHIPS);
            if (gameS.betChipsController.showHighlight)
            {
                gameS.betChipsController.chipHighlight.position = transform.position;
                gameS.betChipsController.chipHighlight.gameObject.SetActive(true);
            }
            else
            {
                gameS.betChipsController.chipHighlight.gameObject.SetActive(false);
                transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            }
            // Choosing a chip leaves remove mode, so the next click on a bet button adds chips
            // instead of removing them.
            gameS.removeMode = false;
            isSelected = true;
        }

        private void Update()
        {
            if (isSelected && gameS.betChipsController.showHighlight)
            {
                gameS.betChipsController.chipHighlight.position = transform.position;
            }
        }

        internal void ResetChip()
        {
            isSelected = false;
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
