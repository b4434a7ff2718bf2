/*
 * Tags a chip view with the spot it sits on (seatNo, with seat set true by number spots and false
 * by group areas) and owns its undo button, the second child, which ShowUndo reveals for five
 * seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BetChip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    [HideInInspector]
    public Button undo;
    public bool seat;
    public string seatNo;
    // Use this for initialization
    void Start() {
        undo = transform.GetChild(1).GetComponent<Button>();
        undo.onClick.AddListener(Undo);
        undo.gameObject.SetActive(false);
    }

    void Undo() {
        GameObject.Find(seatNo);
    }

    public void OnPointerEnter(PointerEventData eventData) {
    }

    public void ShowUndo() {
        if(undo) {
            undo.gameObject.SetActive(true);
        }
        // Every call queues its own hide.
        Invoke("HideUndo", 5f);
    }

    void HideUndo() {
        undo.gameObject.SetActive(false);
    }

    public void OnPointerExit(PointerEventData eventData) {
    }

}
