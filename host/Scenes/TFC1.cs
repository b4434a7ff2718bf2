// The TFC1 game prefab (TFC1.GameTFC, 24-card wheel): the card seats and their twins on the wheel
// board, the suit rows and value columns, the chips, the two wheels with the result card, the
// result strip and the win dialog.
using TFC1;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject BuildTFC1(Transform prefabs)
    {
        GameObject root = Obj("TFC1", prefabs, typeof(AudioManager_TFC), typeof(GameTFC));
        GameTFC game = root.GetComponent<GameTFC>();
        Under(game.instructionPanel.transform, game.statusMsgTxt);
        string[] values = { "A", "K", "Q", "J", "10", "9" };
        string[] suits = { "♥", "♠", "♦", "♣" };

        // Seats: one per card, named by value digit then suit digit as the lucky number ("00".."53").
        GameObject table = Obj("table", root.transform);
        GameObject board = Obj("wheelBoard", root.transform);
        for (int v = 0; v < 6; v++)
            for (int s = 0; s < 4; s++)
            {
                Transform seat = CardSpot(table.transform, "" + v + s, values[v] + suits[s]);
                seat.gameObject.AddComponent<Button>();
                Button_TFC button = seat.gameObject.AddComponent<Button_TFC>();
                Object.Destroy(button.wheelButton.gameObject);
                button.wheelButton = CardSpot(board.transform, "w" + v + s, "");
            }

        // Groups: a suit row lists its seats by value digit, a value column by suit digit.
        GameObject groups = Obj("groups", root.transform);
        string[] columns = { "AA", "AK", "AQ", "AJ", "AT", "AN" };
        for (int s = 0; s < 4; s++)
            CardGroup(groups.transform, "A" + "HSDC"[s], suits[s], true, new[] { "0" + s, "1" + s, "2" + s, "3" + s, "4" + s, "5" + s });
        for (int v = 0; v < 6; v++)
            CardGroup(groups.transform, columns[v], values[v], false, new[] { v + "0", v + "1", v + "2", v + "3" });

        // Chips: the first is selected at start.
        BetChipController_TFC chips = Obj("chips", root.transform, typeof(BetChipController_TFC)).GetComponent<BetChipController_TFC>();
        chips.showHighlight = true;
        int[] chipValues = { 10, 50, 100, 500, 1000 };
        chips.betChips = new BetChip_TFC[chipValues.Length];
        for (int i = 0; i < chipValues.Length; i++)
        {
            chips.betChips[i] = Obj("chip" + chipValues[i], chips.transform, typeof(Image), typeof(Button), typeof(BetChip_TFC)).GetComponent<BetChip_TFC>();
            chips.betChips[i].chipValue = chipValues[i];
            chips.betChips[i].GetComponent<Image>().sprite = new Sprite("chip" + chipValues[i]);
        }
        game.betChipsController = chips;

        // Wheels: the outer one turns to the value, the inner one to the suit; the result card
        // shows the value text (child 0) and the suit (child 1).
        WheelController_TFC wheel = Obj("wheel", root.transform, typeof(WheelController_TFC)).GetComponent<WheelController_TFC>();
        wheel.centerWheel.AddComponent<Animator>();
        Label(wheel.resultObj, "value", "");
        Obj("suit", wheel.resultObj, typeof(Image));
        wheel.cardSuiteI = new[] { new Sprite("heart"), new Sprite("spade"), new Sprite("diamond"), new Sprite("club") };
        wheel.bonusValSprite = new[] { new Sprite("1x"), new Sprite("2x"), new Sprite("3x") };
        wheel.outerWheel = Obj("outerWheel", wheel.transform, typeof(Wheel_TFC)).GetComponent<Wheel_TFC>();
        wheel.outerWheel.slots = 6;
        wheel.innerWheel = Obj("innerWheel", wheel.transform, typeof(Wheel_TFC)).GetComponent<Wheel_TFC>();
        wheel.innerWheel.slots = 4;
        wheel.highlight = Obj("highlight", wheel.transform, typeof(Highlight_TFC)).GetComponent<Highlight_TFC>();
        wheel.highlight.outerHighlight.AddComponent<Image>().sprite = new Sprite("frame");
        wheel.highlight.innerHighlight.AddComponent<Image>().sprite = new Sprite("frame");
        game.wheelController = wheel;

        // Result strip, newest first: child 0 the value, child 1 the suit.
        GameObject strip = Obj("gamePlayHis", root.transform);
        game.gamePlayHis = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            game.gamePlayHis[i] = Obj("his" + i, strip.transform).transform;
            Label(game.gamePlayHis[i], "value", "");
            Obj("suit", game.gamePlayHis[i], typeof(Image));
        }

        game.winDialog = Obj("winDialog", root.transform, typeof(Windialog_TFC)).GetComponent<Windialog_TFC>();
        Btn(root.transform, "infoBtn", BuildInfoPanel(game.infoPanel).OnInfoPressed);
        return root;
    }

    /// <summary>
    /// A card seat or its twin: child 0 the card, 1 the bet marker, 2 the frame, 3 the highlight, 4
    /// the chip with its amount, 5 the win panel with its amount as child 1.
    /// </summary>
    static Transform CardSpot(Transform parent, string name, string card)
    {
        Transform spot = Obj(name, parent, typeof(Image)).transform;
        Label(spot, "card", card);
        Obj("bet", spot);
        Obj("frame", spot);
        Obj("highlight", spot, typeof(Image)).GetComponent<Image>().sprite = new Sprite("highlight");
        Image chip = Obj("chip", spot, typeof(Image)).GetComponent<Image>();
        chip.enabled = false;
        Label(chip.transform, "amount", "");
        Transform win = Obj("winPanel", spot).transform;
        Label(win, "label", "WIN");
        Label(win, "amount", "");
        win.gameObject.SetActive(false);
        return spot;
    }

    static void CardGroup(Transform parent, string name, string label, bool row, string[] seats)
    {
        GroupBtn_TFC group = Obj(name, parent, typeof(Image), typeof(GroupBtn_TFC)).GetComponent<GroupBtn_TFC>();
        group.GetComponent<Image>().enabled = false;
        group.isButtonGroup = true;
        group._groupBetTypes = (GroupBtn_TFC.GroupBetType)System.Enum.Parse(typeof(GroupBtn_TFC.GroupBetType), name);
        group.row = row;
        group.ConnectButtons = seats;
        Label(group.transform, "label", "all " + label);
    }
}
