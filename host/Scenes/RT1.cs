// The RT1 game prefab (GameR, roulette): the numbers and the group spots, the chips, the result
// strip, the wheel panel with its slots and ball, and the win dialog.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GroupBetType = ButtonConnecter.GroupBetType;

public static partial class Scenes
{
    static GameObject BuildRT1(Transform prefabs)
    {
        GameObject root = Obj("gameR", prefabs, typeof(GameR));
        GameR game = root.GetComponent<GameR>();
        game.chipHightLight.gameObject.AddComponent<Image>().sprite = new Sprite("chipHighlight");

        // The chip views the spots and the wheel slots make copies of: child 0 the stake, child 1
        // the chip's undo button.
        Object.Destroy(game.betChipPrefab);
        game.betChipPrefab = Obj("betChip", prefabs, typeof(Image), typeof(BetChip));
        Label(game.betChipPrefab.transform, "value", "");
        Obj("undo", game.betChipPrefab.transform, typeof(Image), typeof(Button));
        Object.Destroy(game.wheelBetChipPrefab);
        game.wheelBetChipPrefab = Obj("wheelChip", prefabs, typeof(Image));
        Label(game.wheelBetChipPrefab.transform, "value", "");

        // Numbers 0..37 (37 is 00), each in a cell whose Image glows when it wins; child 0 the label.
        int[] reds = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
        GameObject table = Obj("table", root.transform);
        for (int n = 0; n <= 37; n++)
        {
            GameObject cell = Obj("cell" + n, table.transform, typeof(Image));
            cell.GetComponent<Image>().sprite = new Sprite("winGlow");
            Label(Obj(n.ToString(), cell.transform, typeof(Image), typeof(Button), typeof(BetButton)).transform, "label", n.ToString());
        }

        // Group spots: the splits of neighbours in a column of the board, then the outside bets.
        Transform groups = Obj("groups", root.transform).transform;
        for (int n = 1; n < 36; n++)
            if (n % 3 != 0) GroupSpotR(groups, GroupBetType.Connecter, m => m == n || m == n + 1, n + "-" + (n + 1));
        GroupSpotR(groups, GroupBetType.R1, n => n % 3 == 1);
        GroupSpotR(groups, GroupBetType.R2, n => n % 3 == 2);
        GroupSpotR(groups, GroupBetType.R3, n => n % 3 == 0);
        GroupSpotR(groups, GroupBetType.C1, n => n <= 12);
        GroupSpotR(groups, GroupBetType.C2, n => n > 12 && n <= 24);
        GroupSpotR(groups, GroupBetType.C3, n => n > 24);
        GroupSpotR(groups, GroupBetType.FH, n => n <= 18);
        GroupSpotR(groups, GroupBetType.SH, n => n > 18);
        GroupSpotR(groups, GroupBetType.EVEN, n => n % 2 == 0);
        GroupSpotR(groups, GroupBetType.ODD, n => n % 2 == 1);
        GroupSpotR(groups, GroupBetType.RED, n => reds.Contains(n));
        GroupSpotR(groups, GroupBetType.BLACK, n => !reds.Contains(n));

        // Chips, each selecting itself.
        GameObject chips = Obj("chips", root.transform);
        int[] chipValues = { 10, 50, 100, 500, 1000 };
        game.selectedChip = new GameObject[chipValues.Length];
        for (int i = 0; i < chipValues.Length; i++)
        {
            game.selectedChip[i] = Obj("chip" + chipValues[i], chips.transform, typeof(Image), typeof(Button), typeof(HoverButton));
            game.selectedChip[i].GetComponent<Image>().sprite = new Sprite("chip" + chipValues[i]);
            game.selectedChip[i].GetComponent<HoverButton>().chips = chipValues[i];
        }

        GameObject strip = Obj("gamePlayHis", root.transform);
        game.gamePlayHis = new Text[10];
        for (int i = 0; i < 10; i++) game.gamePlayHis[i] = Label(strip.transform, "his" + i, "");

        // The wheel panel, closed: the wheel's slots in wheel order on a ring of radius 4.5, each
        // the wheel marker of its number ("<n>WP"); the ball starts on the rim.
        game.wheelPanel.alpha = 0f;
        game.wheelPanel.transform.localPosition = new Vector3(0, 3000, 0);
        game.wheel = Obj("wheel", game.wheelPanel.transform, typeof(WheelR1)).GetComponent<WheelR1>();
        game.wheel.placeHolders = new Transform[38];
        for (int i = 0; i < 38; i++)
        {
            int number = game.wheel.numbers[i];
            Transform slot = Obj(number + "WP", game.wheel.transform, typeof(WheelMarker)).transform;
            slot.localPosition = Quaternion.Euler(0, 0, i * 360f / 38) * new Vector3(0, 4.5f, 0);
            game.wheel.placeHolders[number] = slot;
        }
        game.wheel.ballStartPos.localPosition = new Vector3(0, 6, 0);
        game.wheel.ball = Obj("ball", game.wheel.transform, typeof(Image), typeof(BallR)).GetComponent<BallR>();
        game.wheel.ball.GetComponent<Image>().sprite = new Sprite("ball");
        game.wheel.ball.gameObject.SetActive(false);
        Under(game.wheelPanel, game.Result);

        game.winDialog = Obj("winDialog", root.transform, typeof(WindialogR)).GetComponent<WindialogR>();
        Btn(root.transform, "infoBtn", BuildInfoPanel(game.infoPanel).OnInfoPressed);
        return root;
    }

    /// <summary>A group spot over the numbers 1..36 it covers, named after its type unless named.</summary>
    static void GroupSpotR(Transform parent, GroupBetType type, System.Func<int, bool> covers, string name = null)
    {
        ButtonConnecter spot = Obj(name ?? type.ToString(), parent, typeof(Image), typeof(ButtonConnecter)).GetComponent<ButtonConnecter>();
        spot._groupBetTypes = type;
        spot.ConnectButtons = Enumerable.Range(1, 36).Where(covers).Select(n => n.ToString()).ToArray();
        Object.Destroy(spot.wheelPlaceHolder); // no wheel slot
        Label(spot.transform, "label", spot.name);
    }
}
