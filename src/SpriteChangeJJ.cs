/*
 * Switches between an animated look and a fixed sprite. PlayAnimation enables the Animator and
 * schedules SpriteChange seven seconds later, which disables it again and restores currentSprite,
 * the UIManager.normalSprite picked at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteChangeJJ : MonoBehaviour
{
    public Sprite currentSprite;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Animator>().enabled = false;
        currentSprite = UIManager.Instance.normalSprite;
        GetComponent<Image>().sprite = currentSprite;
    }

    public void SpriteChange()
    {
        GetComponent<Animator>().enabled = false;
        GetComponent<Image>().sprite = currentSprite;
    }

    public void PlayAnimation()
    {
        GetComponent<Animator>().enabled = true;
        Invoke("SpriteChange", 7);
    }
}
