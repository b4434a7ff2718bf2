/*
 * Shows a win dialog for one race result. SetWinData fills in the horse's photo, badge number,
 * name, finish sprite, bonus image and win amount, then schedules ShowPanel one second later.
 * ShowPanel slides the dialog in and chains tweens so that the finish panel, its text object and
 * the two pins arrive one after another, each starting when the previous one completes, and it
 * ends by fading in the bonus image. Five seconds later, DisablePanel shrinks the dialog and
 * deactivates it. Before each new showing, Reset cancels running tweens on the moving parts and
 * returns them to their start positions.
 */
using Galnevio;
using UnityEngine;
using UnityEngine.UI;

namespace HR1
{
    public class Windialog_TZ : MonoBehaviour
    {
        public Text winTxt;
        public Text horseTxt;
        public Image horseBadge;
        public Image horsePhoto;
        [Space]
        public Image bonusImage;
        public Sprite[] bonusSprites;
        [Header("Windialog")]
        public Vector3 winDialogStartPos;
        public Vector3 winDialogEndPos;
        [Space]
        public int windialogRotaionAngle;
        [Space]
        public GameObject leftPanel;
        [Space]
        public GameObject finishPanel;
        [Space]
        public Vector3 finishPStartPos;
        public Vector3 finishPEndPos;
        [Space]
        public GameObject finishTObj;
        [Space]
        public Vector3 finishTStartPos;
        public Vector3 finishTEndPos;
        [Space]
        public GameObject pin1Obj;
        [Space]
        public Vector3 pin1StartPos;
        public Vector3 pin1EndPos;
        [Space]
        public GameObject pin2Obj;
        [Space]
        public Vector3 pin2StartPos;
        public Vector3 pin2EndPos;
        [Space]
        public GameObject betWinPanel;

        /// <summary>
        /// Fills the dialog for one result and starts its showing. A winChips value above zero
        /// shows the amount and the bet-win panel, and zero or less hides both. The dialog is left
        /// at scale zero, so it stays invisible during the one-second delay before ShowPanel.
        /// </summary>
        public void SetWinData(float winChips,int bonus,GameUtils.TotalWinAmount totalWin,HorseData horseData)
        {
            gameObject.SetActive(true);
            Reset();
             transform.localScale = new Vector3(0f, 0f, 0f);
            finishPanel.transform.GetChild(0).GetComponent<Image>().sprite = horseData.finishSprite;
            horsePhoto.sprite = horseData.horsePhoto;
            horseBadge.transform.GetChild(0).GetComponent<Text>().text = horseData.index.ToString();
            horseTxt.text = horseData.name;
            if (bonus > 1) {
                // The sprite is chosen by bonus - 1, so a bonus of 3 uses bonusSprites[2], and the
                // array needs at least bonus entries. A bonus of 1 or less hides the image.
                bonusImage.sprite = bonusSprites[bonus - 1];
                // Fades the bonus image out and shrinks it now so the final step of ShowPanel can
                // fade it back in and grow it.
                LeanTween.alpha(bonusImage.gameObject, 0f, 0.1f);
                bonusImage.transform.localScale = new Vector3(0f, 0f, 0f);
                // Even with a bonus above 1, the image is shown only when the controller's
                // playerBonus flag is set.
                bonusImage.gameObject.SetActive(GameController.Instance.playerBonus);
            }
            else {
                bonusImage.gameObject.SetActive(false);
            }
            if (winChips > 0f) {
                    winTxt.text = winChips.ToString();
                betWinPanel.SetActive(true);
            }
            else {
                betWinPanel.SetActive(false);
                winTxt.text = "";
            }
            Invoke("ShowPanel", 1f);
        }

        /// <summary>
        /// Each move starts in the completion callback of the one before. The order is dialog, left
        /// panel, finish panel, finish text object, first pin, second pin, then bonus image. That
        /// is 0.25 + 0.25 + 3 × 0.15 = 0.95 seconds of motion before the bonus fades in.
        /// </summary>
        void ShowPanel()
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
            LeanTween.rotateZ(gameObject, 0f, 0.25f);
            LeanTween.moveLocal(gameObject, winDialogEndPos, 0.25f).setOnComplete( () =>
            {
                leftPanel.SetActive(true);
                LeanTween.moveLocal(finishPanel, finishPEndPos, 0.25f).setOnComplete( () =>
                {
                    LeanTween.moveLocal(finishTObj, finishTEndPos, 0.15f).setOnComplete( () =>
                    {
                        LeanTween.moveLocal(pin1Obj, pin1EndPos, 0.15f).setOnComplete( () =>
                        {
                            LeanTween.moveLocal(pin2Obj, pin2EndPos, 0.15f).setOnComplete( () =>
                            {
                                // Stops any tween still running on the bonus image, so the fade-in
                                // and grow below are not overridden.
                                LeanTween.cancel(bonusImage.gameObject);
                                LeanTween.alpha(bonusImage.gameObject, 1f, 0.5f);
                                LeanTween.scale(bonusImage.gameObject, new Vector3(1f, 1f, 1f), 0.5f);
                                Invoke("DisablePanel",5f);
                            });
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Shrinks the dialog over half a second and deactivates it only once the shrink completes.
        /// Being internal, it can also be called by other code in the assembly to close the dialog.
        /// </summary>
        internal void DisablePanel()
        {
            LeanTween.scale(gameObject, new Vector3(0f, 0f, 0f), 0.5f).setOnComplete( () =>
            {
                gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Cancels tweens on the dialog and its moving parts before putting each back at its start
        /// position. Without the cancel, a tween left from an earlier showing could move a part
        /// again after the reset. The bonus image is prepared separately in SetWinData.
        /// </summary>
        void Reset()
        {
            leftPanel.SetActive(false);
            LeanTween.cancel(gameObject);
            transform.localPosition = winDialogStartPos;
            LeanTween.cancel(finishPanel);
            finishPanel.transform.localPosition = finishPStartPos;
            LeanTween.cancel(finishTObj);
            finishTObj.transform.localPosition = finishTStartPos;
            LeanTween.cancel(pin1Obj);
            pin1Obj.transform.localPosition = pin1StartPos;
            LeanTween.cancel(pin2Obj);
            pin2Obj.transform.localPosition = pin2StartPos;
        }
    }
}
