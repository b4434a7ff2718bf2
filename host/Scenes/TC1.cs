// The TC1 game prefab (Game, Triple Chance): seats "0".."9" and "00".."99" under "Container", the
// seats "000".."999" on ten tabs under "Triple", the row and column buttons, the chips, the random
// bet buttons, the wheel with its highlight, the result strip and the win dialog.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject BuildTC1(Transform prefabs)
    {
        GameObject root = Obj("game90", prefabs, typeof(Game));
        Game game = root.GetComponent<Game>();
        game.gameIDMark = "TC";

        // A seat: its Button holds numberSelection; child 0 is the name, child 1 the amount.
        void Seat(Transform parent, string name)
        {
            UISetup seat = Obj(name, parent, typeof(Image), typeof(Button), typeof(UISetup)).GetComponent<UISetup>();
            seat.redBtn = int.Parse(name) % 2 == 1;
            seat.GetComponent<Image>().sprite = seat.redBtn ? game.redImg : game.greenImg;
            UnityEventTools.AddPersistentListener(seat.GetComponent<Button>().onClick, seat.numberSelection);
            Label(seat.transform, "label", name);
            Label(seat.transform, "amount", "");
        }

        // Row and column buttons "0".."9" of the double board (section 2) or of a tab (section 3).
        void Groups(Transform parent, int section, int tab)
        {
            foreach (bool row in new[] { true, false })
            {
                GameObject line = Obj(row ? "rows" : "columns", parent);
                for (int i = 0; i < 10; i++)
                {
                    GroupBtnScript group = Obj(i.ToString(), line.transform, typeof(Image), typeof(Button), typeof(GroupBtnScript)).GetComponent<GroupBtnScript>();
                    group.section = section;
                    group.row = row;
                    group.tab = tab;
                    UnityEventTools.AddPersistentListener(group.GetComponent<Button>().onClick, group.btnClick);
                }
            }
        }

        GameObject container = Obj("Container", root.transform);
        for (int i = 0; i < 10; i++) Seat(container.transform, i.ToString());
        for (int i = 0; i < 100; i++) Seat(container.transform, i.ToString("D2"));
        Groups(root.transform, 2, 0);

        // Tab t: its header (child 0 the label) and its panel, seats "t00".."t99" under "InnerFrame".
        game.rightPanel.name = "Triple";
        tripleNumberPanelSwitch triple = game.rightPanel.AddComponent<tripleNumberPanelSwitch>();
        triple.tripleNumberPan = new GameObject[10];
        triple.tripleBetTabHeader = new Button[10];
        for (int t = 0; t < 10; t++)
        {
            int tab = t;
            Button header = Btn(game.rightPanel.transform, "tab" + t, () => triple.panSwitcher(tab));
            header.gameObject.AddComponent<Tab>();
            Label(header.transform, "label", (t * 100).ToString("D3")).gameObject.AddComponent<Shadow>();
            triple.tripleBetTabHeader[t] = header;
            GameObject panel = Obj("panel" + t, game.rightPanel.transform);
            GameObject frame = Obj("InnerFrame", panel.transform);
            for (int i = 0; i < 100; i++) Seat(frame.transform, (t * 100 + i).ToString("D3"));
            Groups(panel.transform, 3, t);
            panel.SetActive(t == 0);
            triple.tripleNumberPan[t] = panel;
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

        // Random bet buttons: the double board on the left, the visible tab on the right.
        GameObject left = Obj("LeftRandom", root.transform);
        GameObject right = Obj("RightRandom", root.transform);
        game.secLeftRandom = new Button[game.secRandBetChips.Length];
        game.secRightRandom = new Button[game.secRandBetChips.Length];
        for (int i = 0; i < game.secRandBetChips.Length; i++)
        {
            game.secLeftRandom[i] = Obj("random" + game.secRandBetChips[i], left.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
            game.secRightRandom[i] = Obj("random" + game.secRandBetChips[i], right.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        }

        // The wheel: its centre (child 0 hidden while spinning) plays the X clip, whose end event
        // shows the power spin; the highlight shows the three digits.
        game.wheel = Obj("wheel", root.transform, typeof(Wheel)).GetComponent<Wheel>();
        game.wheel.powerValSprite = new[] { new Sprite("1x"), new Sprite("2x"), new Sprite("3x") };
        game.wheel.centerWheel.AddComponent<Animator>().AddClip("XAnim", 4f, "OnXAnimComplete");
        game.wheel.centerWheel.AddComponent<InnerWheel>();
        Obj("centre", game.wheel.centerWheel.transform);
        game.wheel.coinPSPrefab.AddComponent<ParticleSystem>();
        game.wheel.coinPSPrefab.SetActive(false);
        game.highlight = Obj("highlight", root.transform, typeof(Highlight)).GetComponent<Highlight>();
        for (int i = 0; i < 3; i++) Label(game.highlight.HighlightG.transform, "digit" + i, "");
        game.highlight.frame.AddComponent<Image>();
        game.highlight.frame.AddComponent<Animator>();

        GameObject history = Obj("history", root.transform);
        game.gamePlayHis = new Text[10];
        for (int i = 0; i < 10; i++) game.gamePlayHis[i] = Label(history.transform, "his" + i, "");
        Obj("timer", root.transform, typeof(Image), typeof(Timer));
        game.winDialog = Obj("winDialog", root.transform, typeof(WinDialog)).GetComponent<WinDialog>();
        Btn(root.transform, "infoBtn", BuildInfoPanel(game.infoPanel).OnInfoPressed);
        return root;
    }
}
