/*
 * Tab header that swaps its button image to the highlight sprite on hover and back to the disabled
 * sprite on exit, unless it is selected or holds a bet. Its flags are set by
 * tripleNumberPanelSwitch.ChangeTabSprite, and Start copies both sprites from that parent
 * component.
 */
using Galnevio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Tab : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Written by UISetup and ResetTabs; the hover handlers read isSelected and isBet, not this
    /// field.
    /// </summary>
    public tripleNumberPanelSwitch.TabState tabState;
    [HideInInspector]
    public bool isSelected { get; set; }

    [HideInInspector]
    public bool isBet { get; set; }


    Button button;

    Sprite highlightSprite;
    Sprite normalSprite;
    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<Button>();
        highlightSprite = transform.GetComponentInParent<tripleNumberPanelSwitch>().highlightedSprite;
        normalSprite = transform.GetComponentInParent<tripleNumberPanelSwitch>().disableSprite;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!this.isSelected && !this.isBet)
        {
            button.image.sprite = highlightSprite;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!this.isSelected && !this.isBet)
        {
            button.image.sprite = normalSprite;
        }
    }
}
