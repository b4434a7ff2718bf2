/*
 * Acts as a row or column button over a grid of numbered seats, turning its own name, row flag,
 * section and tab into ten seat names. btnClick sends one bet for the whole group through
 * UIManager, or undoes in remove mode, and a right click also undoes. Undo collects the last bet
 * of each of the ten seats that have an entry in UIManager's seatBetDict and sends them in one
 * group request, while GetTotalWinAmt sums those seats' amounts. Bet failures come back through
 * OnError, which shows an alert.
 */
using Sfs2X.Entities.Data;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class GroupBtnDC : MonoBehaviour, IPointerClickHandler
{
    public GameObject[] groupBtn;
    public UnityEngine.UI.Text BalanceChip;

    public bool DoubleNo;
    /// <summary>
    /// True when the name gives the tens digit of each seat (a row), false when it gives the units
    /// digit (a column).
    /// </summary>
    public bool row;
    /// <summary>
    /// Section 2 makes two-digit seat names and section 3 three-digit names with tab as the
    /// hundreds digit; any other value leaves the seat name null.
    /// </summary>
    public int section;
    public int tab;
    /// <summary>
    /// Static, so it counts Start calls across all GroupBtnDC objects rather than per button.
    /// </summary>
    private static int index = 0;

    void Start()
    {
        index += 1;
    }

    public void btnClick()
    {
        // In remove mode a click undoes the group's last bets instead of betting.
        if (UIManager.Instance.RemoveMode) {
            Undo();
            return;
        }

        AudioManager.Instance.PlayMusic(GameUtils.Music.BUTTON);
        UIManager.Instance.SendBetArrayRequest(section, row, tab, name, OnError);
    }

    /// <summary>
    /// Only the two handled exception types show an alert; any other exception is ignored here.
    /// </summary>
    public void OnError(System.Exception e) {
        if (e is NotEnoughCoinsException) {
            UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
        }

       if (e is MaxLimitReachedException) {
            UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("MAXIMUN BET LIMIT REACHED");
        }
    }

    public static void RefreshInfoUI()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the right button acts here; left and middle clicks do nothing in this handler.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // pass
        }
        else if (eventData.button == PointerEventData.InputButton.Middle)
        {
            // pass
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
            // This will send all the seat names and remove the last bet attached to that seat
            ISFSArray betArr = new SFSArray();
            string seatName = null;
            // The seat names are those of remove mode's Undo. Row "3" gives seats 30 to 39, and
            // column "3" gives 03, 13, up to 93; section 3 adds the tab as hundreds.
            for (int i=0; i<10; i++)
            {
                if (row)
                {
                    if (section == 2)
                    {
                        seatName = (i + System.Convert.ToInt32(name) * 10).ToString("D2");
                    }
                    else if (section == 3)
                    {
                        // Tab 2, name "3" and i 5 give 200 + 35, so "235"; with tab 0 the hundreds
                        // are 0 and D3 pads the name to "035".
                        seatName = ((tab == 0 ? 0 : tab * 100) + (i + System.Convert.ToInt32(name) * 10)).ToString("D3");
                    }
                }
                else
                {
                    if (section == 2)
                    {
                        // Column "3" with i 4 gives 43, so "43"; i 0 gives 3, padded to "03".
                        seatName = (i * 10 + System.Convert.ToInt32(name)).ToString("D2");
                    }
                    else if (section == 3)
                    {
                        seatName = ((tab == 0 ? 0 : tab * 100) + (i * 10 + System.Convert.ToInt32(name))).ToString("D3");
                    }
                }

                // Only seats with an entry in seatBetDict are sent; the seat object is found by
                // name, and the last entry of its betHistory is the amount removed, or 0 if that
                // history is empty.
                if (UIManager.Instance.seatBetDict.ContainsKey(seatName))
                {
                    UISetup btn = null;
                    if (GameObject.Find(seatName).GetComponent<UISetup>())
                    {
                        btn = GameObject.Find(seatName).GetComponent<UISetup>();
                    }
                    int value = btn.betHistory.LastOrDefault();
                    ISFSObject obj = new SFSObject();
                    obj.PutText("seat", seatName);
                    obj.PutInt("bet", value);
                    betArr.AddSFSObject(obj);
                }
            }
            
            // All seats go in one request; when no seat has a bet the array is sent empty.
            UIManager.Instance.SendUndoGroupBetRequest(betArr);
        }
    }

    /// <summary>
    /// Same seat walk and request as the right-click path, reached from btnClick in remove mode.
    /// </summary>
    void Undo()
    {
        AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
        // This will send all the seat names and remove the last bet attached to that seat
        ISFSArray betArr = new SFSArray();
        for (int i = 0; i < 10; i++)
        {
            string seatName = null;
            if (row)
            {
                if (section == 2)
                {
                    seatName = (i + System.Convert.ToInt32(name) * 10).ToString("D2");
                }
                else if (section == 3)
                {
                    seatName = ((tab == 0 ? 0 : tab * 100) + (i + System.Convert.ToInt32(name) * 10)).ToString("D3");
                }
            }
            else
            {
                if (section == 2)
                {
                    seatName = (i * 10 + System.Convert.ToInt32(name)).ToString("D2");
                }
                else if (section == 3)
                {
                    seatName = ((tab == 0 ? 0 : tab * 100) + (i * 10 + System.Convert.ToInt32(name))).ToString("D3");
                }
            }

            if (UIManager.Instance.seatBetDict.ContainsKey(seatName))
            {
                UISetup btn = null;
                if (GameObject.Find(seatName).GetComponent<UISetup>())
                {
                    btn = GameObject.Find(seatName).GetComponent<UISetup>();
                }
                int value = btn.betHistory.LastOrDefault();
                ISFSObject obj = new SFSObject();
                obj.PutText("seat", seatName);
                obj.PutInt("bet", value);
                betArr.AddSFSObject(obj);
            }
        }

        UIManager.Instance.SendUndoGroupBetRequest(betArr);
    }

    /// <summary>
    /// Adds up the amounts in seatBetDict for the ten seats of this row or column.
    /// </summary>
    public int GetTotalWinAmt() {
        int totalWinAmt = 0;
        string seatName = null;

        for (int i = 0; i < 10; i++)
        {
            if (row)
            {
                if (section == 2)
                {
                    seatName = (i + System.Convert.ToInt32(name) * 10).ToString("D2");
                }
                else if (section == 3)
                {
                    seatName = ((tab == 0 ? 0 : tab * 100) + (i + System.Convert.ToInt32(name) * 10)).ToString("D3");
                }
            }
            else
            {
                if (section == 2)
                {
                    seatName = (i * 10 + System.Convert.ToInt32(name)).ToString("D2");
                }
                else if (section == 3)
                {
                    seatName = ((tab == 0 ? 0 : tab * 100) + (i * 10 + System.Convert.ToInt32(name))).ToString("D3");
                }
            }

            if (UIManager.Instance.seatBetDict.ContainsKey(seatName))
            {
                // Row "3" in section 2, with 10 on "30", 5 on "37" and no other entries, returns
                // 15.
                totalWinAmt += UIManager.Instance.seatBetDict[seatName];
            }
        }
        return totalWinAmt;
    }
}
