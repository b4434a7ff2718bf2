/*
 * Plays a highlight: Start caches the frame's Animator, PlayHighlightAnim jumps it straight into
 * FrameAnim (and also plays the diamond animation in GameJJ52C), and Reset hides the frame.
 */
using UnityEngine;
public class HighLightJJ : MonoBehaviour
{
    public GameObject frame;

    private Animator animator;

    public GameObject HighLightBG;

    public Animator diamondAnim;

    private void Start()
    {
        animator = frame.GetComponent<Animator>();
    }

    public void Reset()
    {
        frame.SetActive(false);
    }

    public void PlayHighlightAnim()
    {
        GameUtils.GameType gameType = UIManager.Instance.gameType;
        if(gameType == GameUtils.GameType.GameJJ52C)
        {
            diamondAnim.Play("DiamondAnim");
        }

        animator.enabled = true;

        animator.speed = 1;
        animator.CrossFade("FrameAnim", 0);
    }
}
