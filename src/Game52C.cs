using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller of the 52-card table (FC1): GameJoker's game on Button52C cards named "suit rank"
/// (rank 0-12, A to K) as the lucky number, each mirrored on its twin on the wheel.
/// </summary>
public class Game52C : GameJoker
{
    protected override void ClearAction()
    {
        foreach (Button52C b in GameManager.clearbtn52C)
        {
            b.clear();
        }
        base.ClearAction();
    }

    protected override List<string> Seats()
    {
        return GameManager.clearbtn52C.ConvertAll(b => b.seat);
    }

    protected override void PushGroupBet(string seat, string group)
    {
        Button52C card = GameObject.Find(seat).GetComponent<Button52C>();
        card.parentName.Insert(card.groupBetCount++, group);
    }

    protected override void UpdateChipsOnSeat(string seat, int chip)
    {
        GameObject.Find(seat).GetComponent<Button52C>().valueUpdates(chip);
    }

    protected override void OnUndo(string seat, int chip)
    {
        GameObject.Find(seat).GetComponent<Button52C>().OnUndo(chip);
    }

    /// <summary>
    /// Button52C has no win animation: the highlight frame moves onto the card's twin on the wheel.
    /// </summary>
    protected override void PlayWinAnimation(string lucky)
    {
        highlight.frame.transform.position = GameObject.Find(lucky).GetComponent<Button52C>().wheelButton.position;
    }

    protected override Sprite CardSprite(string lucky)
    {
        return cardSprites[int.Parse(lucky.Substring(0, 1)) * 13 + int.Parse(lucky.Substring(1))];
    }
}
