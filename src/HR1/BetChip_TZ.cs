/*
 * Makes one chip a selectable bet denomination: selecting it resets every chip through the
 * controller, records its value as the current chip, leaves remove mode, marks it by moving the
 * shared highlight or enlarging itself, and spins its first child until reset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HR1
{
    [RequireComponent(typeof(Button))]
    public class BetChip_TZ : MonoBehaviour
    {

        public bool isSelected;
        public int chipValue;
        public Sprite enableSprite;
        public Sprite disableSprite;
        /// <summary>
        /// Looked up through the parents on every access, so the chip must sit under a GameTez.
        /// </summary>
        GameTez gameS
        {
            get
            {
                return transform.GetComponentInParent<GameTez>();
            }
        }

        public void EnableButton(bool enable)
        {
            // Only the sprite changes; the Button's interactable state is left as it is.
            GetComponent<Image>().sprite = enable ? enableSprite : disableSprite;
        }
        void Awake()
        {
            GetComponent<Button>().onClick.RemoveAllListeners();
            GetComponent<Button>().onClick.AddListener(() =>
            {
                SelectChip();
                gameS.PlayMusic(GameUtils.Music.CHIPS);
            });
        }

        public void SelectChip()
        {
            gameS.betChipsController.ResetChips();
            gameS.betChipsController.curSelectedChip = chipValue;

            gameS.removeMode = false;
            if (gameS.betChipsController.showHighlight)
            {
                gameS.betChipsController.chipHighlight.position = transform.position;
            }
            else
            {
                transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            }

            // Turns 360 degrees every 8 seconds; a loop count of -1 repeats forever until
            // ResetChip cancels tweens on the same child.
            LeanTween.rotateAroundLocal(transform.GetChild(0).gameObject, Vector3.back, 360, 8).setLoopCount(-1);
            isSelected = true;
        }

        // Update is called once per frame
        void Update()
        {
            // Keeps the highlight on the selected chip every frame, following any movement of the
            // chip.
            if (isSelected && gameS.betChipsController.showHighlight)
                gameS.betChipsController.chipHighlight.position = transform.position;
        }

        internal void ResetChip()
        {
            isSelected = false;
            transform.localScale = new Vector3(1, 1, 1);
            LeanTween.cancel(transform.GetChild(0).gameObject);
        }
    }
}
