/*
 * Drives one seat button of a JJ table: it sends bet requests for its seat, keeps the seat's
 * running total and per-step history, and draws its chip, sprites and win animation. A bet goes
 * out through UIManager.SendBetRequest; valueUpdates takes a new seat total and records the step.
 * Undo sends UIManager.SendClearSingleBetRequest, and OnUndo then drops the step. parentName and
 * groupBetCount form a stack of where each step came from, so taking back a group's step also
 * lowers that group's count. Start registers the button in GameManager.clearbtnJJ and OnDestroy
 * removes it.
 */
using UnityEngine;
using Galnevio;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class ButtonJJ : MonoBehaviour, IPointerClickHandler {

	[HideInInspector]
	public string seat;
	/// <summary>
	/// Running seat total that the next step in valueUpdates is measured against.
	/// </summary>
	private int lastBet;
    /// <summary>
    /// Source of each step: "S" for a single bet, or else the name of a GroupButtonJJ object. Only
    /// the first groupBetCount entries are live, and UndoBet reads the top one.
    /// </summary>
    public List<string> parentName = new List<string>();
	/// <summary>
	/// Per-step amounts, each the rise in the seat total at that step, newest last.
	/// </summary>
	public LinkedList<int> betHistory { get; set; }
	[HideInInspector]
	public int chipValue { get; set; }
	public GameObject valueChipG { get; set; }

    GameController gameController;
    void Start() {

        gameController = GameController.Instance;
		GameManager.clearbtnJJ.Add(this);
        seat = name;
		betHistory = new LinkedList<int>();

        switch (UIManager.Instance.gameType)
        {
            case GameUtils.GameType.GameJJ2:
                transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
                break;
        }
    }

	public void OnPointerClick(PointerEventData eventData){

		// A right click takes back the last step as remove mode does, its source popped with it.
		// betHistory changes later, in OnUndo.
		if (eventData.button == PointerEventData.InputButton.Right) {
			UndoBet();
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
		}
	}


	/// <summary>
	/// Count of live entries in parentName, so groupBetCount - 1 is the top of the stack.
	/// </summary>
	public int groupBetCount = 0;
	/// <summary>
	/// Bets on this seat, or takes the last step back when UIManager is in remove mode.
	/// </summary>
	public void numberSelection()
    {
        if (UIManager.Instance.RemoveMode)
        {
            UndoBet();
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
        }
        else
        {
            AudioManager.Instance.PlayMusic(GameUtils.Music.BUTTON);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
            // The "S" is pushed before the request goes out, and OnError pops it again if the bet
            // is refused.
            groupBetCount++;
            parentName.Insert(groupBetCount - 1, "S");
            UIManager.Instance.SendBetRequest(this.gameObject.name, OnError);
        }
	}

	/// <summary>
	/// Pops the top source. When that source names a group, the group's per-child count and chip
	/// history each lose one entry before the clear request goes out with the newest step's amount.
	/// </summary>
	public void UndoBet(){
		int chip=0;
		if (betHistory.Count > 0) {
            if (parentName.Count > 0 && groupBetCount > 0)
            {
                groupBetCount--;
                if (parentName[groupBetCount] != "S")
                {
                    GroupButtonJJ gBtn = GameObject.Find(parentName[groupBetCount]).GetComponent<GroupButtonJJ>();
                    if (gBtn.row)
                    {
                        // A row group counts its children by the seat name's first character, and
                        // a column group by the second: seat "37" is child 3 of its row and child
                        // 7 of its column. Both characters must be digits, or int.Parse throws.
                        if (gBtn.childBetValue[int.Parse(name.Substring(0, 1))] > 0)
                        {
                            gBtn.childBetValue[int.Parse(name.Substring(0, 1))]--;
                            if (gBtn.chipValueHistory.Count > 0)
                            {
                                gBtn.chipValueHistory.Remove(gBtn.chipValueHistory.Last());
                            }
                        }
                        gBtn.UpdateTotalAmount();
                    }
                    else
                    {
                        if (gBtn.childBetValue[int.Parse(name.Substring(1, 1))] > 0)
                        {
                            
                            gBtn.childBetValue[int.Parse(name.Substring(1, 1))]--;
                            if (gBtn.chipValueHistory.Count > 0)
                            {
                                gBtn.chipValueHistory.Remove(gBtn.chipValueHistory.Last());
                            }
                        }
                        gBtn.UpdateTotalAmount();
                    }
                    Debug.Log(parentName[groupBetCount] + " last of list");
                    UIManager.Instance.UpdateTotalBalanceGroupJJ();
                }
            }
			// The Count check above means this is the newest step's amount, which is sent along
			// with the seat.
			chip= betHistory.LastOrDefault();
            
            UIManager.Instance.SendClearSingleBetRequest(chip, seat);
		}
	}
	public void OnError(Exception e)
	{
		// The refused bet's "S" comes off the stack again.
		groupBetCount--;
		// Any other exception only pops the count and shows no message.
		if (e is NotEnoughCoinsException)
			UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
		else if (e is MaxLimitReachedException)
		{
			UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
		}
	}
	/// <summary>
	/// Empties the seat: total, source stack, history and chip display are reset.
	/// </summary>
	public void clear(){
		chipValue = 0;
        groupBetCount = 0;
        parentName.Clear();
        transform.GetChild(3).GetComponent<Image>().enabled = false;
		transform.GetChild (3).GetChild (0).GetComponent<Text> ().text = "Play";
        switch(UIManager.Instance.gameType)
        {
            case GameUtils.GameType.GameJJ:
            case GameUtils.GameType.GameJJ16C:
                transform.GetChild(1).GetComponent<Image>().sprite = UIManager.Instance.normalSprite;
                break;
            case GameUtils.GameType.GameJJ2:
                transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
                break;
        }
		betHistory.Clear ();
		lastBet = 0;
		UIManager.Instance.UpdateTotalBalanceGroupJJ ();
		// When no seat or group bets remain anywhere, the table buttons return to their starting
		// state. Remove mode goes off, and Repeat stays on only if bets from a previous round are
		// stored.
		if (UIManager.Instance.seatBetDict.Count <= 0 && UIManager.Instance.groupBetDict.Count<=0) {
			UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
			UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
			UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
			UIManager.Instance.chipHighlight.gameObject.SetActive(true);
			UIManager.Instance.RemoveMode = false;
			if (UIManager.Instance.previousBet.Count > 0 || UIManager.Instance.previousGroupBet.Count>0) {
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
			} else {
				UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
			}
		}

	}
    /// <summary>
    /// Ends the win animation. The Animator is turned off first, so it no longer drives the Image,
    /// and then the sprite and colour are reset.
    /// </summary>
    public void SpriteChange()
    {

         GetComponent<Animator>().enabled = false;
        switch (UIManager.Instance.gameType)
        {
            case GameUtils.GameType.GameJJ:
                GetComponent<Image>().sprite = UIManager.Instance.normalSprite;
                break;
            case GameUtils.GameType.GameJJ2:
               transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
                break;
        }
        GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }
    public void PlayAnimation()
    {
        GetComponent<Animator>().enabled = true;
        // SpriteChange runs 5 seconds later to stop the animation and restore the look.
        Invoke("SpriteChange", 5);
		GetComponent<Animator>().Play("WinAnim");
    }
	/// <summary>
	/// Takes the seat's whole bet back at once: steps 10 and 20 sum to 30, which is removed from
	/// UIManager.inPlay. clear() then empties the history and hides the chip.
	/// </summary>
	public void Undo(){
		int chip=0;
		foreach(int val in betHistory){
			chip += val;
		}
		lastBet = lastBet - chip;
		valueUpdates (chip, true);
		clear ();
		UIManager.Instance.inPlay -= chip;
		UIManager.Instance.UpdatePlayForChips (UIManager.Instance.inPlay);
	}
	public void OnUndo(int chip){
		// lastChip is the step taken back (old total less chip, the new total to show): the
		// newest step of that amount leaves, so a group's chip taken back leaves
		// the chips placed after it. Remove throws when betHistory is empty.
		int lastChip = lastBet - chip;
		// With steps 10, 20, 10 (lastBet 40) and chip 30, lastChip is 10, so the last 10 is
		// removed and lastBet becomes 30.
		betHistory.Remove (betHistory.FindLast (lastChip) ?? betHistory.Last);
		lastBet = lastBet - lastChip;
		valueUpdates (chip, true);
		if (betHistory.Count <= 0) {
			UIManager.Instance.seatBetDict.Remove (seat);
            clear();
		}
	}

    /// <summary>
    /// chip is the seat's new total, and a total of 0 or less clears the seat. With undo false, the
    /// rise over lastBet is stored as a step: lastBet 30 and chip 50 add a step of 20.
    /// </summary>
    public void valueUpdates(int chip, bool undo=false){
		chipValue = chip;
		if (chip > 0) {
			valueChipG.transform.GetChild (0).GetComponent<Text> ().text = chip.ToString();
			valueChipG.GetComponent<Image> ().enabled = true;
			transform.GetChild (3).GetComponent<Image> ().enabled = true;
			transform.GetChild (3).GetChild (0).GetComponent<Text> ().text = chip.ToString();
           // chipValue was set above, so the sprite is picked for the new total.
           betButtonChipUpdate();
            switch (UIManager.Instance.gameType)
            {
                case GameUtils.GameType.GameJJ:
                case GameUtils.GameType.GameJJ16C:
                    transform.GetChild(1).GetComponent<Image>().sprite = UIManager.Instance.betSprite;
                    break;
                case GameUtils.GameType.GameJJ2:
                    transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
                    break;
            }
			if (!undo) {
				int newChip = chip - lastBet;
				betHistory.AddLast (newChip);
				lastBet = chip;
			}
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
        
		} else {
			clear ();
		}
		UIManager.Instance.UpdateTotalBalanceGroupJJ ();
    }

	/// <summary>
	/// Blanks the placeholder "Play" text when enable is true. A total already shown is left as it
	/// is.
	/// </summary>
	public void clearPlay(bool enable){
		if(transform.GetChild(3).GetChild(0).GetComponent<Text>().text == "Play")
		{
			if(enable){
			transform.GetChild (3).GetChild (0).GetComponent<Text> ().text = "";
			}
		}
	}
    /// <summary>
    /// Each chip whose value is at most chipValue overwrites the sprites, so the last such entry in
    /// selectedChip order wins; if none fits, the sprites stay as they were. GameJJ2 hides
    /// valueChipG again after valueUpdates has shown it.
    /// </summary>
    private void betButtonChipUpdate()
    {
        int chip = chipValue;
        for (int i = 0; i < UIManager.Instance.selectedChip.Length; i++)
        {
            
            if (chip >= UIManager.Instance.selectedChip[i].GetComponent<HoverButton>().chips)
            {
                valueChipG.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[i].GetComponent<Image>().sprite;
                transform.GetChild(3).GetComponent<Image>().sprite=UIManager.Instance.selectedChip[i].GetComponent<Image>().sprite;
            }
        }
        switch (UIManager.Instance.gameType)
        {
            case GameUtils.GameType.GameJJ2:
                valueChipG.GetComponent<Image>().enabled = false;
                break;
        }
    }
    /// <summary>
    /// Unregisters from GameManager.clearbtnJJ, the list that Start added this button to.
    /// </summary>
    void OnDestroy()
    {
        if (betHistory != null)
        {
            betHistory.Clear();
        }
        GameManager.clearbtnJJ.Remove(this);
       
    }
}
