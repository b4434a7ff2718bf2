/*
 * Exposes the panel's background image and text through a static instance property, which Awake
 * sets to the most recently awakened panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Galnevio
{
    public class InstructionPanel : MonoBehaviour
    {
        public Image BG;
        public Text Txt;

        public static InstructionPanel instance
        {
            get;
            set;
        }




        void Awake()
        {
            instance = this;
        }
    }
}
