// The DC1 game prefab (GameDCPrint, Double Chance): seats "0".."9" and "00".."99" under
// "Container", the row and column buttons, the chips, the random bet buttons, the wheel with its
// highlight rings, the result strip and the win dialog.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject BuildDC1(Transform prefabs)
    {
        GameObject root = Obj("gameDC1", prefabs, typeof(GameDCPrint));
        GameDCPrint game = root.GetComponent<GameDCPrint>();
        game.gameIDMark = "DC";

        // Seats "0".."9" then "00".."99": each Button holds numberSelection; child 0 is the name,
        // child 1 the amount.
        GameObject container = Obj("Container", root.transform);
        for (int i = 0; i < 110; i++)
        {
            string name = i < 10 ? i.ToString() : (i - 10).ToString("D2");
            UISetup seat = Obj(name, container.transform, typeof(Image), typeof(Button), typeof(UISetup)).GetComponent<UISetup>();
            seat.redBtn = int.Parse(name) % 2 == 1;
            seat.GetComponent<Image>().sprite = seat.redBtn ? game.redImg : game.greenImg;
            UnityEventTools.AddPersistentListener(seat.GetComponent<Button>().onClick, seat.numberSelection);
            Label(seat.transform, "label", name);
            Label(seat.transform, "amount", "");
        }

        // Row and column buttons "0".."9" of the double board.
        foreach (bool row in new[] { true, false })
        {
            GameObject line = Obj(row ? "rows" : "columns", root.transform);
            for (int i = 0; i < 10; i++)
            {
                GroupBtnDC group = Obj(i.ToString(), line.transform, typeof(Image), typeof(Button), typeof(GroupBtnDC)).GetComponent<GroupBtnDC>();
                group.section = 2;
                group.row = row;
                UnityEventTools.AddPersistentListener(group.GetComponent<Button>().onClick, group.btnClick);
            }
        }

        int[] chipValues = { 1, 5, 10, 50, 100, 500 };
        GameObject chips = Obj("chips", root.transform);
        game.selectedChip = new GameObject[chipValues.Length];
        for (int i = 0; i < chipValues.Length; i++)
        {
            game.selectedChip[i] = Obj("chip" + chipValues[i], chips.transform, typeof(Image), typeof(Button), typeof(HoverButton));
            game.selectedChip[i].GetComponent<HoverButton>().chips = chipValues[i];
        }
        game.chipHighLight.AddComponent<Image>().sprite = new Sprite("chipHighLight");

        // Random bet buttons for the double board only.
        GameObject left = Obj("LeftRandom", root.transform);
        game.secLeftRandom = new Button[game.secRandBetChips.Length];
        game.secRightRandom = new Button[0];
        for (int i = 0; i < game.secRandBetChips.Length; i++)
        {
            game.secLeftRandom[i] = Obj("random" + game.secRandBetChips[i], left.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        }

        // The wheel: its centre plays the X clip, whose end event (InnerWheel, a direct child of
        // WheelDC) shows the power spin; the highlight's middle and inner rings show the digits.
        game.wheelDC = Obj("wheel", root.transform, typeof(WheelDC)).GetComponent<WheelDC>();
        game.wheelDC.powerValSprite = new[] { new Sprite("1x"), new Sprite("2x"), new Sprite("3x") };
        game.wheelDC.centerWheel.AddComponent<Animator>().AddClip("XAnim", 4f, "OnXAnimComplete");
        game.wheelDC.centerWheel.AddComponent<InnerWheel>();
        Obj("centre", game.wheelDC.centerWheel.transform);
        game.highlight = Obj("highlight", root.transform, typeof(Highlight)).GetComponent<Highlight>();
        Label(game.highlight.midHighlight.transform, "digit", "");
        Label(game.highlight.innerHighlight.transform, "digit", "");
        game.highlight.HighlightG.AddComponent<Animator>();

        GameObject history = Obj("history", root.transform);
        game.gamePlayHis = new Text[10];
        for (int i = 0; i < 10; i++) game.gamePlayHis[i] = Label(history.transform, "his" + i, "");
        Obj("timer", root.transform, typeof(Image), typeof(Timer));
        game.winDialog = Obj("winDialog", root.transform, typeof(WinDialog)).GetComponent<WinDialog>();
        Object.Destroy(game.winDialog.winTripleTxt.gameObject);
        Btn(root.transform, "infoBtn", BuildInfoPanel(game.infoPanel).OnInfoPressed);
        return root;
    }
}
