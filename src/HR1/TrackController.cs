/*
 * Runs one race round. StartCountDown resets the board, track and horses and shows the countdown.
 * StartRace works out each horse's stake for the device type and starts RunTrack, which scrolls
 * the track to trackStopPos over 14 seconds and sets every horse running. While raceStarted is
 * true, Update ranks the horses each frame for the horses and the result board. When the track
 * scroll completes, the horses dash off, GameTez is told the spin is complete, and the winning
 * number is shown.
 */
namespace HR1
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class TrackController : MonoBehaviour
    {
        public ResultBoard_TZ resultBoard;
        [Space]
        public Transform track;
        [Space]

        public Horse[] horses;
        public int trackStartPos;
        public int trackStopPos;
        [Space]
        public GameObject countDownPanel;


        public bool raceStarted;

        public Transform resultObj;

        GameTez gameS => GetComponentInParent<GameTez>();

        internal void StartCountDown()
        {
            gameObject.SetActive(true);
            Reset();
            countDownPanel.SetActive(true);
            gameS.PlayMusic(GameUtils.Music.COUNTDOWN);
        }

        public void StartRace(string winNum)
        {
            foreach (var horse in horses)
            {
                // MULTI sums this horse's stakes over all multi-bet records, e.g. 10 and 5 give
                // 15. NORMAL takes its single seatBetDict entry, or 0 if there is none. Any other
                // device type leaves the value that Horse.Reset set to 0.
                switch (gameS.deviceType)
                {
                    case GameUtils.GameDeviceType.MULTI:

                        horse.totalBetAmount = 0;
                        foreach (var multiBet in gameS.multiBetHistory)
                        {
                            if (multiBet.multibetDict.ContainsKey(horse.horseIndex))
                            {
                                horse.totalBetAmount += multiBet.multibetDict[horse.horseIndex];
                            }
                        }
                        break;

                    case GameUtils.GameDeviceType.NORMAL:
                        if (gameS.seatBetDict.ContainsKey(horse.horseIndex))
                        {
                            horse.totalBetAmount = gameS.seatBetDict[horse.horseIndex];
                        }
                        else
                        {
                            horse.totalBetAmount = 0;
                        }
                        break;
                }
            }
            StartCoroutine(RunTrack(winNum));
        }

        IEnumerator RunTrack(string winNum)
        {
            yield return new WaitForSeconds(.1f);
            gameS.audioManager.StartWheelSpin();
            countDownPanel.SetActive(false);
            raceStarted = true;
            // The horses' own tweens last 15 to 34 seconds, but the track stops at 14. This
            // callback therefore ends the race, and RunToEnd cancels each horse's tween before
            // sending it off.
            LeanTween.moveLocalX(track.gameObject, trackStopPos, 14).setOnComplete(() =>
            {
                foreach (var horse in horses)
                {
                    horse.RunToEnd();
                }
                raceStarted = false;
                gameS.SpinComplete();
                ShowResult(winNum);
                gameS.audioManager.StopWheelSpin();
                Debug.Log("Race Complete");
            });

            foreach (var horse in horses)
            {
                horse.Run(winNum);
            }
        }

        void CalculateDistance()
        {
            List<HorsePos> horsePosition = new List<HorsePos>();

            for (int i = 0; i < horses.Length; i++)
            {
                // The value is 85 minus local x, so a horse further right gets a smaller value and
                // ranks higher. E.g. x 300 gives −215, which sorts ahead of x 100 at −15.
                float dist = (horses[i].transform.localPosition.x * -1 + 85);
                HorsePos horsePos = new HorsePos();
                horsePos.horse = horses[i];
                horsePos.distance = dist;
                horsePosition.Add(horsePos);
            }

            horsePosition.Sort((x, y) => x.distance.CompareTo(y.distance));

            for (int i = 0; i < horsePosition.Count; i++)
            {
                // Both calls take the rank as an index, so the result board needs at least one row
                // per horse.
                horsePosition[i].horse.UpdatePos(i);
                resultBoard.UpdateResultData(horsePosition[i], i);
            }
        }

        void ShowResult(string wNum)
        {
            resultObj.gameObject.SetActive(true);
            // The first child of resultObj holds the winning-number text.
            resultObj.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = wNum;
        }

        void Update()
        {
            if (raceStarted)
            {
                CalculateDistance();
            }
        }

        public void Reset()
        {
            resultBoard.Reset();
            resultObj.gameObject.SetActive(false);
            raceStarted = false;
            countDownPanel.SetActive(false);
            // The track tween is cancelled before the 0.1 s move back to trackStartPos, so an
            // unfinished race's completion callback does not fire.
            LeanTween.cancel(track.gameObject);
            LeanTween.moveLocalX(track.gameObject, trackStartPos, .1f);

            foreach (var horse in horses)
            {
                horse.Reset();
            }
        }

    }

    /// <summary>
    /// Pairs a horse with its ranking value for one frame of CalculateDistance.
    /// </summary>
    public class HorsePos
    {
        public Horse horse;
        public float distance;
    }
}
