/*
 * Animates a wheel and its balls with LeanTween in two ways. SpinWheelSeq1 builds three 36-point
 * routes, over the outer track, the middle track and the placeholders, each starting from the
 * lucky number's index in numbers and wrapping around. It then chains tweens through them,
 * reparenting Ball to each route's holder, and finally points Ball at the lucky placeholder.
 * SpinWheel laps Ball around outerPaths, slows the wheel in stages through SlowingWheel, and calls
 * SpinWheel1, which collects the slots leading up to the lucky one and puts Ball1 there. The wheel
 * object and wheelImage are rotated and cancelled as a pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class WheelRT : MonoBehaviour
{
    public Transform[] placeHolders;
    public Transform Ball;
    public Transform Ball1;
    public Transform[] paths;
    public Transform[] outerPaths;
    public int target;
    public int[] pathIndex;
    public Vector3[] finalPath;
    public GameObject wheelImage;
    public bool createPaths;
    public string winNum;

    public List<Transform> placeHolderPathR;
    public List<Transform> movePathR;
    public List<Transform> outerPathR;
    public Transform startPoint;

    public Transform placeHolderHolder;
    public Transform movePathHolder;
    public Transform outerPathHolder;
    public int[] numbers = new int[38] { 0, 28, 9, 26, 30, 11, 7, 20, 32, 17, 5, 22, 34, 15, 3, 24, 36, 13, 1, 37, 27, 10, 25, 29, 12, 8, 19, 31, 18, 6, 21, 33, 16, 4, 23, 35, 14, 2 };
    private int gizmoNumberIndex;

    private void Start()
    {
        // The idle rotation turns forward, while StartWheelSpin turns back, so spins run in the
        // opposite direction.
        LeanTween.rotateAroundLocal(gameObject, Vector3.forward, 360, 10).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360f, 10).setLoopCount(-1);
        int i = 0;
        Vector3[] v3Array = new Vector3[paths.Length];
        foreach (var item in paths)
        {
            v3Array[i++] = item.position;
        }
        Reset();
    }

    private void ResetWheel()
    {
        LeanTween.cancel(gameObject);
        LeanTween.cancel(wheelImage);
        // After the tweens stop, copying wheelImage's rotation onto this object keeps the two
        // aligned for the next rotation.
        GetComponent<RectTransform>().localRotation = this.wheelImage.GetComponent<RectTransform>().localRotation;
    }

    public void StartWheelSpin(int speed)
    {
        ResetWheel();
        LeanTween.rotateAroundLocal(gameObject, Vector3.back, 360, speed).setLoopCount(-1); ;
        LeanTween.rotateAroundLocal(wheelImage, Vector3.back, 360, speed).setLoopCount(-1);
    }
    public void StopWheelSpin()
    {
        Ball.gameObject.SetActive(false);
        LeanTween.cancel(gameObject);
        LeanTween.cancel(wheelImage);
    }

    /// <summary>
    /// An editor hook. Each time createPaths is ticked, it runs SpinWheelSeq1 for the next entry of
    /// numbers, wrapping to the first entry after the last, and then unticks itself.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (createPaths)
        {
            if(gizmoNumberIndex >= numbers.Length)
            {
                gizmoNumberIndex = 0;
            }
            winNum = numbers[gizmoNumberIndex].ToString();
            SpinWheelSeq1(winNum);
            gizmoNumberIndex++;
            createPaths = false;
        }
    }

        public void SpinWheelSeq1(string lucky)
    {
        Ball.gameObject.SetActive(true);
        Ball1.gameObject.SetActive(false);
        Ball1.transform.localPosition = new Vector3(0f, -175f, -10f);

        int lNumber = int.Parse(lucky);
        List<Vector3> placeHolderPositions = new List<Vector3>();
        List<Vector3> movePathPositions = new List<Vector3>();
        List<Vector3> outerPathPositions = new List<Vector3>();
        placeHolderPathR.Clear();
        placeHolderPositions.Clear();
        int nextIndex = 0;
        int placeHolderCount;
        int missingCount;
        int startingPoint;
        // Finds the lucky number's index in numbers. If the number is absent, nextIndex stays 0
        // and the routes start from the first entry.
        for (int i = 0; i < numbers.Length; i++)
        {
            if (numbers[i] == lNumber)
            {
                nextIndex = i;
            }
        }
        placeHolderCount = 0;
        missingCount = 0;
        startingPoint = 0;
        // Collects placeholders from nextIndex onward, at most 36 of them. The bound is
        // placeHolders.Length while numbers is indexed, so the two arrays must be the same length.
        // For example, index 30 adds indices 30 to 37 (8 entries), and placeHolderCount becomes 38
        // and then wraps to 0.
        for (int i = nextIndex; i< placeHolders.Length; i++)
        {
            if (placeHolderPathR.Count < 36)
            {
                placeHolderPathR.Add(placeHolders[numbers[i]]);
                placeHolderPositions.Add(placeHolders[numbers[i]].localPosition);
                placeHolderCount = i + 1;
            }
        }
        if(placeHolderCount >= 38)
        {
            placeHolderCount = 0;
        }
        Debug.Log(placeHolderCount);
        Debug.Log("Placeholder length : " + placeHolderPathR.Count + " phase 1");
        // Wraps around to fill up to 36. In the index-30 example, missingCount is 28, numbers 0 to
        // 27 are added, and placeHolderCount ends at 28, which is where the middle route starts.
        if(placeHolderPathR.Count < 36)
        {
            Debug.Log("Differance : " + (36 - placeHolderPathR.Count));
            missingCount = 36 - placeHolderPathR.Count;
            for (int i = 0; i < missingCount; i++)
            {
                Debug.Log(i);
                placeHolderPathR.Add(placeHolders[numbers[i]]);
                placeHolderPositions.Add(placeHolders[numbers[i]].localPosition);
                placeHolderCount = missingCount;
            }
        }
        Debug.Log("Placeholder length : " + placeHolderPathR.Count + " phase 2");
        Debug.Log(placeHolderCount);
        movePathR.Clear();
        movePathPositions.Clear();
        // The middle route starts at paths[placeHolderCount] and wraps the same way. startingPoint
        // ends as the sibling index of the last path added, which is where the outer route starts.
        for (int i = placeHolderCount; i < paths.Length; i++)
        {
            if (movePathR.Count < 36)
            {
                movePathR.Add(paths[i]);
                movePathPositions.Add(paths[i].localPosition);
                startingPoint = paths[i].GetSiblingIndex();
            }
        }
        Debug.Log("Move Path length : " + movePathR.Count + " phase 1");

        if (movePathR.Count < 36)
        {
            placeHolderCount = 36 - movePathR.Count;
            for (int i = 0; i < placeHolderCount; i++)
            {
                movePathR.Add(paths[i]);
                movePathPositions.Add(paths[i].localPosition);
                startingPoint = paths[i].GetSiblingIndex();
            }
        }

        outerPathR.Clear();
        outerPathPositions.Clear();
        Debug.Log(startingPoint + ((" outer start point")));
        for (int i = startingPoint; i< outerPaths.Length; i++)
        {
            if (outerPathR.Count < 36)
            {
                outerPathR.Add(outerPaths[i]);
                outerPathPositions.Add(outerPaths[i].localPosition);
            }
        }
        if (outerPathR.Count < 36)
        {
            startingPoint = 36 - outerPathR.Count;
            for (int i = 0; i< startingPoint; i++)
            {
                outerPathR.Add(outerPaths[i]);
                outerPathPositions.Add(outerPaths[i].localPosition);
            }
        }
        // Reversing makes the placeholder route finish at the lucky number's own placeholder, the
        // first one collected.
        placeHolderPathR.Reverse();
        placeHolderPositions.Reverse();

        Vector3[] placeHolderPoints = placeHolderPositions.ToArray();
        LTBezierPath bezierPHPath = new LTBezierPath(placeHolderPoints);

        // Drops the first four collected points of the middle and outer routes, leaving 32 points
        // in each, before they are reversed.
        for (int i = 0; i < 4; i++)
        {
            movePathR.RemoveAt(0);
            movePathPositions.RemoveAt(0);
        }

        movePathR.Reverse();
        movePathPositions.Reverse();

        Vector3[] movePathPoints = movePathPositions.ToArray();
        LTBezierPath bezierMPath = new LTBezierPath(movePathPoints);

        for (int i = 0; i < 4; i++)
        {
            outerPathR.RemoveAt(0);
            outerPathPositions.RemoveAt(0);
        }

        outerPathR.Reverse();
        outerPathPositions.Reverse();

        Debug.Log(outerPathPositions.Count);
        LTBezierPath bezierOPath = new LTBezierPath(outerPathPositions.ToArray());

        // moveLocal works in parent space, so the ball is reparented to each stage's holder before
        // that holder's points are used.
        Ball.SetParent(outerPathHolder);

        StartWheelSpin(8);
        // The chain runs the outer route for 2 seconds, hops in 0.3 seconds to the first middle
        // point, runs the middle route for 2 seconds, hops in 0.3 seconds to the first placeholder
        // point, then runs the placeholder route for 2 seconds. Each step starts only in the
        // previous step's completion callback.
        LeanTween.moveLocal(Ball.gameObject, bezierOPath.pts, 2f).setOrientToPath(false).setOnComplete(() =>
        {

            Ball.SetParent(movePathHolder);
            LeanTween.moveLocal(Ball.gameObject, movePathPoints[0], 0.3f).setOnComplete(() =>
            {

                Debug.Log("Outer path Complete");
                LeanTween.moveLocal(Ball.gameObject, bezierMPath.pts, 2f).setOrientToPath(false).setOnComplete(
                    () =>
                    {

                        Ball.SetParent(placeHolderHolder);
                        LeanTween.moveLocal(Ball.gameObject, placeHolderPoints[0], 0.3f).setOnComplete(() => {

                            Debug.Log("Move path Complete");
                            LeanTween.moveLocal(Ball.gameObject, bezierPHPath.pts, 2f).setOnComplete(() =>
                            {
                                LeanTween.cancel(Ball.gameObject);
                                // Like placeHolders elsewhere, the target is indexed directly by
                                // the number.
                                Ball.GetComponent<Ball>().target = placeHolders[int.Parse(lucky)];
                                FixPos();
                                StartWheelSpin(8);
                                Debug.Log("spinComplete");
                            });
                        });
                    });
            });
        });
    }
  
    /// <summary>
    /// Laps Ball around the outerPaths spline at one second per lap with setRepeat(4). Then it
    /// speeds the wheel up, schedules SlowWheel and hands over to Ball1 through SpinWheel1.
    /// </summary>
    public void SpinWheel(string lucky)
    {
        ResetWheel();
        LeanTween.rotateAroundLocal(gameObject, Vector3.forward, 360, 4).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 4).setLoopCount(-1);
        Ball.gameObject.SetActive(true);
        Ball1.gameObject.SetActive(false);
        List<Vector3> pathPoints = new List<Vector3>();
        foreach (var item in outerPaths)
        {
            pathPoints.Add(item.localPosition);
        }
        var pathPoint = pathPoints.ToArray();

        LeanTween.moveSplineLocal(Ball.gameObject, pathPoint, 1).setOrientToPath(false).setRepeat(4).setOnComplete(() =>
        {
            
            ResetWheel();
            LeanTween.rotateAroundLocal(gameObject, Vector3.forward, 360, 4).setLoopCount(-1);
            LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 4).setLoopCount(-1);
            // Invoke finds the method by its name string, so renaming SlowWheel breaks this call
            // silently.
            Invoke("SlowWheel", 2);
            pathPoints.Clear();
            Ball.gameObject.SetActive(false);
            Ball1.gameObject.SetActive(true);
            SpinWheel1(lucky);
        });
    }
    public void SlowWheel()
    {
        StartCoroutine(SlowingWheel());
    }
    /// <summary>
    /// Lengthens the time per turn from 5 to 7 to 10 seconds, one second apart, so the wheel
    /// visibly slows.
    /// </summary>
    IEnumerator SlowingWheel()
    {
        ResetWheel();
        LeanTween.rotateAroundLocal(gameObject, Vector3.forward, 360, 5).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 5).setLoopCount(-1);
        yield return new WaitForSeconds(1);
        ResetWheel();
        LeanTween.rotateAroundLocal(gameObject, Vector3.forward, 360, 7).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 7).setLoopCount(-1);
        yield return new WaitForSeconds(1);
        ResetWheel();
        LeanTween.rotateAroundLocal(gameObject, Vector3.forward, 360, 10).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 10).setLoopCount(-1);
    }
    void SpinWheel1(string lucky)
    {

        List<Vector3> list = new List<Vector3>();
        int lnum = int.Parse(lucky);
        pointssss.Clear();
        Transform lastPoint = placeHolders[lnum];
        // finalNumbers and reversePath are numbers and paths in reverse order, and
        // reversePlaceHolder maps each reversed position to its placeholder. Index 37 - i needs
        // paths to hold at least 38 entries.
        for (int i = 0; i < numbers.Length; i++)
        {
            finalNumbers[i] = numbers[37 - i];
        }
        for (int i = 0; i < paths.Length; i++)
        {
            reversePath[i] = paths[37 - i];
        }
        for (int i = 0; i < placeHolders.Length; i++)
        {
            reversePlaceHolder[i] = placeHolders[finalNumbers[i]];
        }
        // lnum becomes the lucky number's position in the reversed order.
        for (int i = 0; i < finalNumbers.Length; i++)
        {
            if (finalNumbers[i] == int.Parse(lucky))
            {
                lnum = i;
            }
        }
        var step = 0;
        // Takes the 12 positions just before lnum. When lnum is 12 or less, the else branch wraps
        // instead: for example, lnum 5 takes 31 to 37 and then 0 to 4, which is also 12 positions.
        if (lnum > 12)
        {
            for (int i = lnum - 12; i < lnum; i++)
            {
                if (step == 4)
                {
                    step = 0;
                }
                // step cycles 0 to 3, so points alternate as two slots, then two path points.
                if (step < 2)
                {
                    pointssss.Add(reversePlaceHolder[i]);
                    list.Add(reversePlaceHolder[i].localPosition);
                    step++;
                }
                else
                {
                    pointssss.Add(reversePath[i]);
                    list.Add(reversePath[i].localPosition);
                    step++;
                }

            }
        }
        else
        {
            for (int j = 26 + lnum; j < 38; j++)
            {
                Debug.Log(j + " i");
                if (step == 4)
                {
                    step = 0;
                }
                if (step < 2)
                {
                    pointssss.Add(reversePlaceHolder[j]);
                    list.Add(reversePlaceHolder[j].localPosition);
                    step++;
                }
                else
                {
                    pointssss.Add(reversePath[j]);
                    list.Add(reversePath[j].localPosition);
                    step++;
                }
            }
            for (int j = 0; j < lnum; j++)
            {
                if (step == 4)
                {
                    step = 0;
                }
                if (step < 2)
                {
                    pointssss.Add(reversePlaceHolder[j]);
                    list.Add(reversePlaceHolder[j].localPosition);
                    step++;
                }
                else
                {
                    pointssss.Add(reversePath[j]);
                    list.Add(reversePath[j].localPosition);
                    step++;
                }
            }
        }
        // The lucky placeholder closes the route, giving 13 points.
        pointssss.Add(lastPoint);
        list.Add(lastPoint.localPosition);
        // Ball1 is placed straight on the lucky slot and turned toward its parent, with up set to
        // the negative of the parent's forward axis.
        Ball1.position = placeHolders[int.Parse(lucky)].position;
        Ball1.LookAt(Ball1.parent, -Ball1.parent.forward);

        var pathPoint = list.ToArray();
        var pathPoint2 = pointssss.ToArray();
        Ball1.gameObject.SetActive(true);
        LeanTween.cancel(Ball1.gameObject);
    }

    public void ChangeSpeed0()
    {
    }
    /// <summary>
    /// Stops Ball1's tweens and turns off this object's Animator. The Animator must be present, or
    /// GetComponent returns null here.
    /// </summary>
    public void FixPos()
    {
        LeanTween.cancel(Ball1.gameObject);
        GetComponent<Animator>().enabled = false;
        Debug.Log("fix pos started");
    }

    /// <summary>
    /// Ignores all three arguments and only calls OpenPanel(false).
    /// </summary>
    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode, GameUtils.GameType gameType)
    {
        UIManager.Instance.OpenPanel(false);
    }

    /// <summary>
    /// Puts Ball back at a fixed local start position and hides both balls. Start calls this too.
    /// </summary>
    public void Reset()
    {
        Ball.transform.localPosition = new Vector3(-0.01501465f, 1.667f, -7.27f);
        Ball.gameObject.SetActive(false);
        Ball1.gameObject.SetActive(false);
    }

    /// <summary>
    /// Holds the transforms of the route built by the latest SpinWheel1 call. The list is cleared
    /// at the start of each call.
    /// </summary>
    public List<Transform> pointssss = new List<Transform>();
    int[] finalNumbers = new int[38];
    Transform[] reversePath = new Transform[38];
    Transform[] reversePlaceHolder = new Transform[38];
}
