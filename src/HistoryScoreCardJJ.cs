/*
 * Turns scoreCard1's Animator and Image back on, then hides this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryScoreCardJJ : MonoBehaviour
{
    public Animator scoreCard1;
    public void DisableObject()
    {
        scoreCard1.enabled = true;
        scoreCard1.GetComponent<Image>().enabled = true;
        gameObject.SetActive(false);
    }

    
}
