// The Joker game prefab (GameJoker; the same for gameJJ and gameJJ2): the twelve cards, the suit
// rows and rank columns, the chips, the play and random buttons, the wheel panel, the result strip
// and the win dialog.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject BuildJJ(Transform prefabs)
    {
        GameObject root = Obj("gameJJ", prefabs, typeof(GameJoker));
        GameJoker game = root.GetComponent<GameJoker>();

        // Cards "rank suit": rank 0-2 J, Q, K; suit 0-3 H, S, D, C. The Button holds numberSelection.
        string[] ranks = { "J", "Q", "K" }, suits = { "H", "S", "D", "C" };
        GameObject table = Obj("table", root.transform);
        game.cardSprites = new Sprite[12];
        for (int r = 0; r < 3; r++)
            for (int s = 0; s < 4; s++)
            {
                game.cardSprites[r * 4 + s] = new Sprite(ranks[r] + suits[s]);
                GameObject card = JJSpot(table.transform, r + "" + s, game.cardSprites[r * 4 + s], game);
                card.AddComponent<Animator>();
                UnityEventTools.AddPersistentListener(card.AddComponent<Button>().onClick, card.AddComponent<ButtonJJ>().numberSelection);
            }

        // Groups: a suit row holds its cards by rank, a rank column by suit (the index UndoBet reads).
        for (int s = 0; s < 4; s++)
            JJGroup(table.transform, "A" + suits[s], true, new[] { "0" + s, "1" + s, "2" + s }, game);
        for (int r = 0; r < 3; r++)
            JJGroup(table.transform, "A" + ranks[r], false, new[] { r + "0", r + "1", r + "2", r + "3" }, game);

        // Chips, ascending.
        GameObject chips = Obj("chips", root.transform);
        int[] chipValues = { 10, 50, 100, 500, 1000 };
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

        GameObject history = Obj("history", root.transform);
        game.gamePlayHis = new Image[10];
        for (int i = 0; i < 10; i++)
            game.gamePlayHis[i] = Obj("his" + i, history.transform, typeof(Image)).GetComponent<Image>();

        game.winDialog = Obj("winDialog", root.transform).AddComponent<WinDialog>();
        Btn(root.transform, "infoBtn", BuildInfoPanel(game.infoPanel).OnInfoPressed);
        return root;
    }

    /// <summary>
    /// A card or group spot: child 0 the face (its child 2 the GameJJ2 bet marker), 1 the
    /// background, 2 nothing, 3 the chip with its amount.
    /// </summary>
    static GameObject JJSpot(Transform parent, string name, Sprite face, GameJoker game)
    {
        GameObject spot = Obj(name, parent, typeof(Image));
        spot.GetComponent<Image>().sprite = game.normalSprite;
        GameObject faceObj = Obj("face", spot.transform, typeof(Image));
        faceObj.GetComponent<Image>().sprite = face;
        Obj("rank", faceObj.transform);
        Obj("suit", faceObj.transform);
        GameObject mark = Obj("mark", faceObj.transform, typeof(Image));
        mark.GetComponent<Image>().sprite = game.betSprite;
        mark.SetActive(false);
        Obj("bg", spot.transform, typeof(Image)).GetComponent<Image>().sprite = game.normalSprite;
        Obj("glow", spot.transform);
        Label(Obj("chip", spot.transform, typeof(Image)).transform, "amount", "Play");
        return spot;
    }

    static void JJGroup(Transform parent, string name, bool row, string[] cards, GameJoker game)
    {
        GroupButtonJJ group = JJSpot(parent, name, new Sprite(name), game).AddComponent<GroupButtonJJ>();
        group.row = row;
        group.ConnectButtons = cards;
    }
}
