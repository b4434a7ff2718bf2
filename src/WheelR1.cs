/*
 * Spins a wheel with LeanTween and runs a ball to the winning slot. startRotation moves BallR
 * through three timed parameter stages, waits until the ball reaches the lucky number's
 * placeholder, plays the win or no-win effect, and shows the win dialog when totalWin is positive.
 * It then locks the ball into that placeholder and restarts the wheel at a slower turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WheelR1 : MonoBehaviour
{
    public Transform[] placeHolders;
    public BallR ball;
    public Transform ballStartPos;
    public int target;
    public float distance;

    public void StartWheelSpin(int speed)
    {
        LeanTween.cancel(gameObject);
        // speed is the time in seconds for one full turn, and a loop count of -1 repeats forever.
        // Cancelling first keeps rotations from stacking.
        LeanTween.rotateAroundLocal(gameObject, Vector3.back, 360, speed).setLoopCount(-1); ;
    }
    public void StopWheelSpin()
    {
        ball.gameObject.SetActive(false);
        LeanTween.cancel(gameObject);
    }

    public void ResetWheel()
    {
    }
    public void SpinWheelSeq1(string luckyNo, int totalWin)
    {
        StartCoroutine(startRotation(luckyNo, totalWin));
    }

    IEnumerator startRotation(string luckyNo, int totalWin)
    {
        StartWheelSpin(3);
        int lNumber = int.Parse(luckyNo);
        // placeHolders is indexed directly by the parsed number, so it needs an entry for every
        // number that can arrive. int.Parse throws on text that is not numeric.
        Transform target_T = placeHolders[lNumber];
        ball.transform.position = ballStartPos.position;
        ball.gameObject.SetActive(true);
        ball.transform.SetParent(transform);
        ball.enabled = true;
        ball.SetballParameters(450f, 450f, 6f);
        ball.gameObject.SetActive(true);
        // The stages last 3, 2.5 and 2 seconds before the ball's position is checked.
        yield return new WaitForSeconds(3f);
        ball.SetballParameters(400f, 400f, 5f);
        yield return new WaitForSeconds(2.5f);
        ball.SetballParameters(300f,300f, 4.5f);
        yield return new WaitForSeconds(2f);
        distance = Vector3.Distance(target_T.position, ball.transform.position);
        // Checks once per frame with no timeout. The coroutine stays here until the ball is within
        // 0.8 units of the target.
        while (distance > 0.8f)
        {
            distance = Vector3.Distance(target_T.position, ball.transform.position);
            yield return null;
        }
        if (totalWin > 0)
        {
            AudioManager.Instance.PlayEffects(GameUtils.Effects.WIN_R);
            // "F" formats with two decimals, for example 150 becomes "150.00" using the current
            // culture's separator.
            UIManager.Instance.game.GetComponent<GameR>().ShowWindialog(totalWin.ToString("F"));
        } 
        else
        {
            AudioManager.Instance.PlayEffects(GameUtils.Effects.NO_WIN_R);
        }
        Debug.Log("Distance between ball and target " + Vector3.Distance(target_T.position, ball.transform.position));
        // Parenting the ball to the placeholder at zero local offset makes it turn with the wheel.
        ball.transform.SetParent(target_T);
        ball.enabled = false;
        ball.transform.localPosition = Vector3.zero;
        StartWheelSpin(6);
    }
    public int[] numbers = new int[38] { 0, 28, 9, 26, 30, 11, 7, 20, 32, 17, 5, 22, 34, 15, 3, 24, 36, 13, 1, 37, 27, 10, 25, 29, 12, 8, 19, 31, 18, 6, 21, 33, 16, 4, 23, 35, 14, 2 };
}
