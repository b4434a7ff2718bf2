/*
 * Swaps an Image between its normal and highlight sprites as the pointer enters and leaves. A
 * click is reported through onClick with the gameName and index. MoveUp puts the image 105 units
 * above or below its parent's origin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ImageHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public System.Action<string,int> onClick;
    public string gameName;
    /// <summary>
    /// Stays -1 unless assigned and is passed to onClick as it is.
    /// </summary>
    public int index = -1;
    public Sprite highlightSprite = null;
    public Sprite normalSprite = null;

    public void OnEnable()
    {
        // Resetting on enable stops a highlight left over from a past hover from showing when the
        // object appears again.
        if(normalSprite != null)
            this.GetComponent<Image>().sprite = normalSprite;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if(highlightSprite != null)
            this.GetComponent<Image>().sprite = highlightSprite;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if(normalSprite != null)
            this.GetComponent<Image>().sprite = normalSprite;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(onClick != null)
            onClick(gameName,index);
    }

    internal void MoveUp(bool up)
    {
        if(up == true)
        {
            this.transform.localPosition = new Vector3(0, 105, 0);
        }
        else
        {
            this.transform.localPosition = new Vector3(0, -105, 0);
        }
    }
}
