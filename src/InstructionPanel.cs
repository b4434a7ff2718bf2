/*
 * Exposes the panel's background and text through a static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionPanel : MonoBehaviour
{

    public Image BG;
    public Text Txt;
    public static InstructionPanel instance { get; set; }
    void Awake()
    {
        instance = this;
    }
}
