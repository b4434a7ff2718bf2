/*
 * Shows a countdown as separate digit boxes, each box's first child holding one text character.
 * The first two boxes are always written, and the third is shown only for a three-digit time. Init
 * and UpdateTimer switch the third box on or off, and UpdateTimerColor tints all three.
 */
namespace HR1
{
    using UnityEngine;

    public class Timer_TZ : MonoBehaviour
    {
        public UnityEngine.Transform[] timerObjects;
        public GameObject thirdText;

        public void Init(bool triple)
        {
            timerObjects[2].gameObject.SetActive(triple);
        }

        /// <summary>
        /// The third digit is tinted too, so its colour is already right when it is shown again.
        /// </summary>
        public void UpdateTimerColor(Color c)
        {
            timerObjects[0].GetChild(0).GetComponent<UnityEngine.UI.Text>().color = c;
            timerObjects[1].GetChild(0).GetComponent<UnityEngine.UI.Text>().color = c;
            timerObjects[2].GetChild(0).GetComponent<UnityEngine.UI.Text>().color = c;
        }

        /// <summary>
        /// time needs at least three characters when triple is set and two otherwise, e.g. "045"
        /// shows 0, 4 and 5. A shorter string makes Substring throw.
        /// </summary>
        public void UpdateTimer(string time, bool triple)
        {
            if (triple)
            {
                timerObjects[2].gameObject.SetActive(true);
                timerObjects[0].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = time.Substring(0, 1);
                timerObjects[1].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = time.Substring(1, 1);
                timerObjects[2].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = time.Substring(2, 1);
                return;
            }
            timerObjects[0].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = time.Substring(0, 1);
            timerObjects[1].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = time.Substring(1, 1);
            timerObjects[2].gameObject.SetActive(false);
        }

        /// <summary>
        /// Leaves only the first two boxes active. As a MonoBehaviour message named Reset, Unity
        /// also calls it when the component is reset in the editor.
        /// </summary>
        void Reset()
        {
            for (int i = 0; i < timerObjects.Length; i++)
            {
                timerObjects[i].gameObject.SetActive(false);
            }
            timerObjects[0].gameObject.SetActive(true);
            timerObjects[1].gameObject.SetActive(true);
        }
    }
}
