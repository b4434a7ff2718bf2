/*
 * Drives a loading bar: SetProgress stores a value that Update copies into the slider every frame,
 * and UpdateText sets the caption.
 */
using UnityEngine;
using UnityEngine.UI;


public class GenericLoader : MonoBehaviour
{
    public Slider slider;
    public float progress;
    public Text loadingTxt;

    void Update()
    {
        slider.value = progress;
    }

    public void UpdateText(string data) {
        loadingTxt.text = data;
    }

    public void SetProgress(float progress) {
        this.progress = progress;
    }
}
