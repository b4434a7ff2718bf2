// The 16- and 52-card game prefabs (Game16C, Game52C, both GameJoker): the cards (the 52 with
// their twins on the wheel), the groups, the chips, the play and random buttons, the wheel panel,
// the result strip and the win dialog.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>cards is 16 (game16C) or 52 (game52C).</summary>
    static GameObject BuildCards(Transform prefabs, int cards)
    {
        bool full = cards == 52;
        GameObject root = Obj("game" + cards + "C", prefabs, full ? typeof(Game52C) : typeof(Game16C));
        GameJoker game = root.GetComponent<GameJoker>();

        // The wheel panel: the wheel, whose spin clip ends in InnerWheel's event, the highlight and the result.
        game.wheel = Obj("wheel", game.wheelPanel.transform).AddComponent<WheelJJ>();
        game.wheel.centerWheel.AddComponent<Animator>().AddClip("spin", 3f, "OnXAnimComplete");
        game.wheel.centerWheel.AddComponent<InnerWheel>();
        game.wheel.powerValSprite = new[] { new Sprite("1x"), new Sprite("2x"), new Sprite("3x") };
        game.highlight = Obj("highlight", game.wheelPanel.transform).AddComponent<HighLightJJ>();
        game.highlight.frame.AddComponent<Image>().sprite = new Sprite("frame");
        game.highlight.frame.AddComponent<Animator>();
        game.Result.gameObject.AddComponent<Image>();
        Under(game.wheelPanel, game.Result);

        // 16: cards "rank suit", ranks A, J, Q, K; a suit row holds its cards by rank, a rank
        // column by suit (the index UndoBet reads). 52: cards "suit rank", ranks A to K, each a
        // Button52C with its twin on the wheel; a rank row holds its cards by suit.
        string[] ranks = full ? new[] { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" } : new[] { "A", "J", "Q", "K" };
        string[] suits = { "H", "S", "D", "C" };
        GameObject table = Obj("table", root.transform);
        game.cardSprites = new Sprite[cards];
        for (int r = 0; r < ranks.Length; r++)
            for (int s = 0; s < 4; s++)
            {
                int i = full ? s * 13 + r : r * 4 + s;
                game.cardSprites[i] = new Sprite(full ? suits[s] + ranks[r] : ranks[r] + suits[s]);
                if (full)
                {
                    Button52C card = CardSeat(table.transform, s + "" + r, game.cardSprites[i]).AddComponent<Button52C>();
                    UnityEventTools.AddPersistentListener(card.gameObject.AddComponent<Button>().onClick, card.ButtonClick);
                    Object.Destroy(card.betChip.gameObject);
                    card.betChip = card.transform.GetChild(1).GetChild(0);
                    Object.Destroy(card.wheelButton.gameObject);
                    card.wheelButton = CardSeat(game.wheel.centerWheel.transform, "w" + s + r, game.cardSprites[i]).transform;
                    card.wheelButton.localPosition = Quaternion.Euler(0, 0, i * 360f / 52) * new Vector3(0, 4.5f, 0);
                }
                else
                {
                    GameObject card = JJSpot(table.transform, r + "" + s, game.cardSprites[i], game);
                    card.AddComponent<Animator>();
                    UnityEventTools.AddPersistentListener(card.AddComponent<Button>().onClick, card.AddComponent<ButtonJJ>().numberSelection);
                }
            }
        for (int r = 0; r < ranks.Length; r++)
            JJGroup(table.transform, "A" + ranks[r], full, full ? new[] { "0" + r, "1" + r, "2" + r, "3" + r } : new[] { r + "0", r + "1", r + "2", r + "3" }, game);
        for (int s = 0; s < 4 && !full; s++)
            JJGroup(table.transform, "A" + suits[s], true, new[] { "0" + s, "1" + s, "2" + s, "3" + s }, game);

        // Chips, ascending (Button52C's chip tiers need seven).
        GameObject chips = Obj("chips", root.transform);
        int[] chipValues = full ? new[] { 10, 20, 50, 100, 200, 500, 1000 } : new[] { 10, 50, 100, 500, 1000 };
        game.selectedChip = new GameObject[chipValues.Length];
        for (int i = 0; i < chipValues.Length; i++)
        {
            game.selectedChip[i] = Obj("chip" + chipValues[i], chips.transform, typeof(Image), typeof(Button), typeof(HoverButton));
            game.selectedChip[i].GetComponent<Image>().sprite = new Sprite("chip" + chipValues[i]);
            game.selectedChip[i].GetComponent<HoverButton>().chips = chipValues[i];
        }

        int[] randomCards = { 2, 4, 6 };
        game.secLeftRandom = new Button[randomCards.Length];
        for (int i = 0; i < randomCards.Length; i++)
            game.secLeftRandom[i] = Obj("random" + randomCards[i], root.transform, typeof(Image), typeof(Button)).GetComponent<Button>();

        GameObject history = Obj("history", root.transform);
        game.gamePlayHis = new Image[10];
        for (int i = 0; i < 10; i++)
            game.gamePlayHis[i] = Obj("his" + i, history.transform, typeof(Image)).GetComponent<Image>();

        game.winDialog = Obj("winDialog", root.transform).AddComponent<WinDialog>();
        Btn(root.transform, "infoBtn", BuildInfoPanel(game.infoPanel).OnInfoPressed);
        return root;
    }

    /// <summary>A 52-card seat or its twin: child 0 the face, 1 the bet with the chip (child 0) and its amount.</summary>
    static GameObject CardSeat(Transform parent, string name, Sprite face)
    {
        GameObject seat = Obj(name, parent);
        Obj("face", seat.transform, typeof(Image)).GetComponent<Image>().sprite = face;
        Label(Obj("chip", Obj("bet", seat.transform).transform, typeof(Image)).transform, "amount", "");
        return seat;
    }
}
