// The ABC1 game prefab (ABC1.GameAB, Andar Bahar): the card seats, the group spots, the chips, the
// result strip, the card faces, the win dialog, the info panel and the card dealer.
using System.Collections.Generic;
using ABC1;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject BuildABC1(Transform prefabs)
    {
        GameObject root = Obj("ABC1", prefabs, typeof(AudioManager_AB), typeof(GameAB));
        GameAB game = root.GetComponent<GameAB>();
        game.totalGameTime = 60;   // the round the timer bar is drawn against (server.json's roundSeconds)
        Under(game.instructionPanel.transform, game.txtMsg);
        Under(game.printerToggles.transform, game.autoClaimToggle, game.printT);

        // Card faces in CardSuite order, blank sprites named "heart1".."club13".
        string[] suits = { "heart", "spade", "diamond", "club" };
        Sprite[][] faces = new Sprite[4][];
        for (int s = 0; s < 4; s++)
        {
            faces[s] = new Sprite[13];
            for (int v = 0; v < 13; v++) faces[s][v] = new Sprite(suits[s] + (v + 1));
        }
        game.heartSprites = faces[0];
        game.spadeSprites = faces[1];
        game.diamondSprites = faces[2];
        game.clubSprites = faces[3];
        game.powerSpinImg = new[] { new Sprite("1x"), new Sprite("2x"), new Sprite("3x") };

        // Seats: one per card, named by suit letter and value as the server names them ("H1".."C13").
        // Child 0 is the face, child 1 holds the chips text.
        GameObject table = Obj("table", root.transform);
        for (int s = 0; s < 4; s++)
            for (int v = 1; v <= 13; v++)
            {
                GameObject seat = Obj("HSDC"[s] + v.ToString(), table.transform, typeof(BetButtonAB));
                Obj("face", seat.transform, typeof(Image)).GetComponent<Image>().sprite = faces[s][v - 1];
                Label(Obj("bet", seat.transform).transform, "chips", "");
            }

        // Group spots: each card value "1".."13" (the spot that glows on a win), then the side bets.
        GameObject groups = Obj("groups", root.transform);
        for (int v = 1; v <= 13; v++) GroupSpot(groups.transform, v.ToString(), GroupButtonAB.GroupBetType.SINGLE, CardSeats("HSDC", v, v));
        GroupSpot(groups.transform, "SMALL", GroupButtonAB.GroupBetType.SMALL, CardSeats("HSDC", 1, 6));
        GroupSpot(groups.transform, "PERFECT", GroupButtonAB.GroupBetType.PERFECT, CardSeats("HSDC", 7, 7));
        GroupSpot(groups.transform, "BIG", GroupButtonAB.GroupBetType.BIG, CardSeats("HSDC", 8, 13));
        GroupSpot(groups.transform, "HEART", GroupButtonAB.GroupBetType.HEART, CardSeats("H", 1, 13));
        GroupSpot(groups.transform, "SPADE", GroupButtonAB.GroupBetType.SPADE, CardSeats("S", 1, 13));
        GroupSpot(groups.transform, "DIAMOND", GroupButtonAB.GroupBetType.DIAMOND, CardSeats("D", 1, 13));
        GroupSpot(groups.transform, "CLUB", GroupButtonAB.GroupBetType.CLUB, CardSeats("C", 1, 13));
        GroupSpot(groups.transform, "RED", GroupButtonAB.GroupBetType.RED, CardSeats("HD", 1, 13));
        GroupSpot(groups.transform, "BLACK", GroupButtonAB.GroupBetType.BLACK, CardSeats("SC", 1, 13));
        GroupSpot(groups.transform, "ANDAR", GroupButtonAB.GroupBetType.ANDAR, CardSeats("HSDC", 1, 13));
        GroupSpot(groups.transform, "BAHAR", GroupButtonAB.GroupBetType.BAHAR, CardSeats("HSDC", 1, 13));

        // Chips: siblings under one parent; the first is selected at start.
        GameObject chips = Obj("chips", root.transform);
        int[] chipValues = { 10, 50, 100, 500, 1000 };
        game.selectedChip = new GameObject[chipValues.Length];
        for (int i = 0; i < chipValues.Length; i++)
        {
            game.selectedChip[i] = Obj("chip" + chipValues[i], chips.transform, typeof(BetChipAB));
            game.selectedChip[i].GetComponent<BetChipAB>().chips = chipValues[i];
            Label(game.selectedChip[i].transform, "value", chipValues[i].ToString());
        }

        // Result strip: child 0 the card (its child the bonus icon), 1 the side, 2 the time.
        GameObject strip = Obj("gamePlayHis", root.transform);
        game.gamePlayHis = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            Transform his = Obj("his" + i, strip.transform).transform;
            Obj("bonus", Obj("card", his, typeof(Image)).transform, typeof(Image));
            Label(his, "side", "");
            Label(his, "time", "");
            game.gamePlayHis[i] = his;
        }

        game.winDialog = Obj("winDialog", root.transform, typeof(Windialog2X)).GetComponent<Windialog2X>();
        game.winDialog.powerSpinImages = game.powerSpinImg;
        BuildInfoPanel(game.infoPanel);

        // The dealer: the house card and three slots a side; a card shows when its CanvasGroup does.
        CardDealer dealer = Obj("cardDealer", root.transform, typeof(CardDealer)).GetComponent<CardDealer>();
        dealer.houseCard = DealerCard(dealer.transform, "houseCard");
        Transform andar = Obj("andar", dealer.transform).transform;
        Transform bahar = Obj("bahar", dealer.transform).transform;
        dealer.andarCards = new CardAB[3];
        dealer.baharCards = new CardAB[3];
        for (int i = 0; i < 3; i++)
        {
            dealer.andarCards[i] = DealerCard(andar, "card" + i);
            dealer.baharCards[i] = DealerCard(bahar, "card" + i);
        }
        game.cardDealer = dealer;
        return root;
    }

    /// <summary>The seats of these suit letters with values from..to.</summary>
    static string[] CardSeats(string suitLetters, int from, int to)
    {
        List<string> seats = new List<string>();
        foreach (char s in suitLetters)
            for (int v = from; v <= to; v++) seats.Add(s + v.ToString());
        return seats.ToArray();
    }

    /// <summary>
    /// A group spot: child 0 the label and child 1 the chips text, both with the Outline that
    /// glows; child 1's child 1 is the chip shown while a bet is on.
    /// </summary>
    static void GroupSpot(Transform parent, string name, GroupButtonAB.GroupBetType type, string[] seats)
    {
        GroupButtonAB spot = Obj(name, parent, typeof(GroupButtonAB)).GetComponent<GroupButtonAB>();
        spot._groupBetTypes = type;
        spot.connectButtons = seats;
        Label(spot.transform, "label", name).gameObject.AddComponent<Outline>();
        GameObject bet = Obj("bet", spot.transform, typeof(Outline));
        Label(bet.transform, "chips", "");
        GameObject chip = Obj("chip", bet.transform);
        Label(chip.transform, "chips", "");
        chip.SetActive(false);
    }

    static CardAB DealerCard(Transform parent, string name)
    {
        GameObject card = Obj(name, parent, typeof(Image), typeof(CanvasGroup), typeof(CardAB));
        card.GetComponent<CanvasGroup>().alpha = 0f;
        return card.GetComponent<CardAB>();
    }
}
