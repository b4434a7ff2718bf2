/*
 * Handles a button that stands for a whole row or column of ten seats. A click sends one group bet
 * for it. In remove mode, or on a right click, it undoes the last bet of each seat in the group.
 * Seat keys are built from the object's name, the row flag, the section and the tab: two-digit
 * keys in section 2 and three-digit keys in section 3. For every key present in
 * UIManager.seatBetDict, the seat's UISetup is found and its newest betHistory amount is sent in
 * one SFSArray undo request, while GetTotalWinAmt sums the stakes of the same ten keys.
 */
using Galnevio;
using Sfs2X.Entities.Data;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GroupBtnScript : MonoBehaviour, IPointerClickHandler
{

    public GameObject[] groupBtn;

    public Text BalanceChip;

    public bool DoubleNo;

    /// <summary>
    /// When true the group is a row: the name gives the tens digit and the loop index the units.
    /// When false it is a column: the name is the units digit and the index the tens.
    /// </summary>
    public bool row;

    /// <summary>
    /// Chooses the key format: 2 builds two-digit keys, 3 builds three-digit keys offset by the
    /// tab; only these two values build a key.
    /// </summary>
    public int section;

    /// <summary>
    /// Hundreds value added to keys in section 3; tab 0 adds nothing and leaves a leading zero in
    /// the key.
    /// </summary>
    public int tab;

    /// <summary>
    /// Static, so every GroupBtnScript shares it; each Start overwrites it with the same singleton.
    /// </summary>
    static Galnevio.GameController gameController;

    /// <summary>
    /// Static counter shared by all instances; Start increments it once per started button.
    /// </summary>
    static int index;

    // Use this for initialization
    void Start()
    {
        gameController = Galnevio.GameController.Instance;
        index++;
        
    }    

    /// <summary>
    /// In remove mode the click undoes the group instead of betting. Otherwise section, row, tab
    /// and this object's name go to SendBetArrayRequest, with OnError as the failure callback.
    /// </summary>
    public void btnClick()
    {
        if (UIManager.Instance.RemoveMode)
        {
            this.Undo();
            return;
        }
   
        AudioManager.Instance.PlayMusic(GameUtils.Music.BUTTON);
        UIManager.Instance.SendBetArrayRequest(section, row, tab, this.name, OnError);
    }

    /// <summary>
    /// Turns the two known bet failures into a status message plus alert text; other exception
    /// types show nothing here.
    /// </summary>
    public void OnError(Exception e)
    {
        if (e is NotEnoughCoinsException)
        {
            UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
        }
        if (e is MaxLimitReachedException)
        {
            UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("MAXIMUN BET LIMIT REACHED");
        }
    }

    public static void RefreshInfoUI()
    {
    }

    /// <summary>
    /// A right click runs the same undo walk as Undo, whether or not remove mode is on.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
            var betArr = new SFSArray();
            string seat = null;
            // Walks the ten seats of this row or column.
            for (int i = 0; i < 10; i++)
            {
                if (this.row)
                {
                    if (this.section == 2)
                    {
                        // Row in section 2, e.g. name "3" with i = 4 gives 34, formatted "34"; the
                        // row covers "30" to "39".
                        seat = (i + (Convert.ToInt32(this.name) * 10)).ToString("D2");
                    }
                    else if (this.section == 3)
                    {
                        // Row in section 3, e.g. tab 2, name "3", i = 4 gives 200 + 34 = 234 and
                        // key "234"; with tab 0 the key is "034".
                        seat = ((this.tab == 0 ? 0 : this.tab * 100) + (i + (Convert.ToInt32(this.name) * 10))).ToString("D3");
                    }
                }
                else
                {
                    if (this.section == 2)
                    {
                        // Column in section 2, e.g. name "3" gives "03", "13" up to "93"; D2 keeps
                        // the leading zero so keys match the seat names.
                        seat = ((i * 10) + Convert.ToInt32(this.name)).ToString("D2");
                    }
                    else if (this.section == 3)
                    {
                        // Column in section 3, e.g. tab 1, name "3", i = 5 gives 100 + 53 = 153
                        // and key "153".
                        seat = ((this.tab == 0 ? 0 : this.tab * 100) + ((i * 10) + Convert.ToInt32(this.name))).ToString("D3");
                    }
                }

                // Only seats that currently hold a stake go into the undo array.
                if (UIManager.Instance.seatBetDict.ContainsKey(seat))
                {
                    UISetup uiSetup = null;
                    // Two-digit seats are looked up by object name among active scene objects.
                    if (seat.Length != 3 && GameObject.Find(seat).GetComponent<UISetup>())
                    {
                        uiSetup = GameObject.Find(seat).GetComponent<UISetup>();
                    }

                    // For three-digit seats the UISetup under the tab panel is used, as
                    // GameObject.Find sees no seat of an inactive panel. The first digit is the
                    // tab, and Transform.Find also reaches children of an inactive panel.
                    if (seat.Length == 3)
                    {
                        var tripleNumPan = GameObject.Find("Triple").GetComponent<tripleNumberPanelSwitch>(); 
                        var tabId = Convert.ToInt32(seat.Substring(0, 1));
                        var obj = tripleNumPan.GetTabById(tabId).transform.Find("InnerFrame/" + seat);
                        uiSetup = obj.GetComponent<UISetup>();
                    }

                    // Newest bet increment of that seat; LastOrDefault gives 0 when the history is
                    // empty.
                    var bet = uiSetup.betHistory.LastOrDefault();
                    var betObj = new SFSObject();

                    betObj.PutText("seat", seat);
                    betObj.PutInt("bet", bet);

                    betArr.AddSFSObject(betObj);
                }
            }

            // A single request carries all collected seats and is sent even when none of the ten
            // had a stake.
            UIManager.Instance.SendUndoGroupBetRequest(betArr);
        }
    }

    /// <summary>
    /// Same key building and payload as the right-click handler, reached from btnClick while remove
    /// mode is on.
    /// </summary>
    private void Undo()
    {

        AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);

        var betArr = new SFSArray();
        for (int i = 0; i < 10; i++)
        {
            // Reset on every pass, so a key never carries over from the previous seat.
            string seat = null;
            if (this.row)
            {
                if (this.section == 2)
                {
                    seat = (i + (Convert.ToInt32(this.name) * 10)).ToString("D2");
                }
                else if (this.section == 3)
                {
                    seat = ((this.tab == 0 ? 0 : this.tab * 100) + (i + (Convert.ToInt32(this.name) * 10))).ToString("D3");
                }
            }
            else
            {
                if (this.section == 2)
                {
                    seat = ((i * 10) + Convert.ToInt32(this.name)).ToString("D2");
                }
                else if (this.section == 3)
                {
                    seat = ((this.tab == 0 ? 0 : this.tab * 100) + ((i * 10) + Convert.ToInt32(this.name))).ToString("D3");
                }
            }

            if (UIManager.Instance.seatBetDict.ContainsKey(seat))
            {
                UISetup uiSetup = null;
                if (seat.Length != 3 && GameObject.Find(seat).GetComponent<UISetup>())
                {
                    uiSetup = GameObject.Find(seat).GetComponent<UISetup>();
                }

                if (seat.Length == 3)
                {
                    var tripleNumPan = GameObject.Find("Triple").GetComponent<tripleNumberPanelSwitch>(); 
                    var tabId = Convert.ToInt32(seat.Substring(0, 1));
                    var obj = tripleNumPan.GetTabById(tabId).transform.Find("InnerFrame/" + seat);
                    uiSetup = obj.GetComponent<UISetup>();
                }

                var bet = uiSetup.betHistory.LastOrDefault();
                var betObj = new SFSObject();

                betObj.PutText("seat", seat);
                betObj.PutInt("bet", bet);

                betArr.AddSFSObject(betObj);
            }
        }

        UIManager.Instance.SendUndoGroupBetRequest(betArr);
    }

    /// <summary>
    /// Adds the seatBetDict stakes of the ten seats, using the same key rules as the undo paths;
    /// seats without an entry add nothing. Example: row set, section 2, name "3", stakes 10 on "30"
    /// and 5 on "37" give 15.
    /// </summary>
    public int GetTotalWinAmt()
    {
        var amt = 0;
        string seat = null;
        for (int i = 0; i < 10; i++)
        {
            if (this.row)
            {
                if (this.section == 2)
                {
                    seat = (i + (Convert.ToInt32(this.name) * 10)).ToString("D2");
                }
                else if (this.section == 3)
                {
                    seat = ((this.tab == 0 ? 0 : this.tab * 100) + (i + (Convert.ToInt32(this.name) * 10))).ToString("D3");
                }
            }
            else
            {
                if (this.section == 2)
                {
                    seat = ((i * 10) + Convert.ToInt32(this.name)).ToString("D2");
                }
                else if (this.section == 3)
                {
                    seat = ((this.tab == 0 ? 0 : this.tab * 100) + ((i * 10) + Convert.ToInt32(this.name))).ToString("D3");
                }
            }

            if (UIManager.Instance.seatBetDict.ContainsKey(seat))
            {
                amt += UIManager.Instance.seatBetDict[seat];
            }
        }
        return amt;
    }
}
