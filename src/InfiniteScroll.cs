/*
 * At start the first tab sits at defaultPos and the rest are parked at the right cursor. Movement
 * snaps the constant transform to either cursor, and cancel stops all LeanTween tweens, not just
 * this object's.
 */
using UnityEngine;

public class InfiniteScroll : MonoBehaviour
{
    public Vector3 defaultPos = new Vector3(0f, -60f, 0f);

    public Transform leftCursor;
    public Transform rightCursor;
    public RectTransform[] tabs;

    public int CurretnTab = 0;

    public Transform constant;

    void Start()
    {
         // tabs must hold at least one entry, or this index fails.
         tabs[0].localPosition = defaultPos;
         for (int i = 1; i < tabs.Length; i++)
         {
            tabs[i].position = rightCursor.position;
         }
    }

    public void Movement(bool left)
    {
        if(left)
        {
            constant.position = leftCursor.position;
        }
        else
        {
            constant.position = rightCursor.position;
        }
    }

    public void cancel()
    {
        LeanTween.cancelAll();
    }
}
