/*
 * On start, turns off any ButtonConnecter on this marker. It then spawns GameR's wheel-bet chip
 * prefab as a hidden child at 0.8 scale and local origin, names it after the marker plus "C", and
 * stores it in chip.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelMarker : MonoBehaviour
{
    public GameObject chip;
    void Start()
    {
        if (gameObject.GetComponent<ButtonConnecter>())
        {
            transform.GetComponent<ButtonConnecter>().enabled = false;
        }
        GameObject chipprefab = Instantiate(UIManager.Instance.game.GetComponent<GameR>().wheelBetChipPrefab, transform);
        chipprefab.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        chipprefab.transform.localPosition = new Vector3(0, 0, 0);
        chipprefab.name = gameObject.name + "C";
        chip = chipprefab;
        chip.SetActive(false);
    }
}
