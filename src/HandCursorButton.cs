/*
 * Hooks Unity's pointer enter and exit events on its object; Start and both handlers have empty
 * bodies and change nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HandCursorButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    Vector2 hotSpot;

    private void Start()
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }
}
