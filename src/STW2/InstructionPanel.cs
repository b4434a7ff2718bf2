/*
 * Keeps the most recently awakened panel in a static instance, with an image and text for other
 * code to fill.
 */
using UnityEngine;
using UnityEngine.UI;
namespace STW2
{
    public class InstructionPanel : MonoBehaviour
    {
        public static InstructionPanel instance { get; set; }
        void Awake()
        {
            instance = this;
        }
        public Image BG;
        public Text Txt;
    }
}
