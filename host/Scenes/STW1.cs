// The Spin to Win prefab (room STW1, STW2.GameSpin): the seats, the chips, the wheel with its spin
// clip, the highlight, the win dialog, the random bet buttons and the result strip.
using STW2;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject BuildSTW1(Transform prefabs)
    {
        GameObject root = Obj("gameS2W2", prefabs, typeof(GameSpin));
        GameSpin game = root.GetComponent<GameSpin>();
        game.muteButton.gameObject.AddComponent<Image>();

        // Seats "0".."9": child 0 the name, child 1 holds the bet; ButtonSTW adds its chip stack.
        Transform container = Obj("Container", root.transform).transform;
        for (int i = 0; i < 10; i++)
        {
            GameObject seat = Obj(i.ToString(), container, typeof(Image), typeof(Button));
            Label(seat.transform, "name", seat.name);
            Label(Obj("bet", seat.transform).transform, "amount", "");
            seat.AddComponent<ButtonSTW>().chipImage.AddComponent<Image>();
        }

        // Chips in ascending order, as the seats' chip stacks need them.
        int[] values = { 1, 5, 10, 50, 100, 500 };
        Transform chips = Obj("chips", root.transform).transform;
        game.selectedChip = new GameObject[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            game.selectedChip[i] = Obj("chip" + values[i], chips, typeof(Image), typeof(Button), typeof(HoverButton));
            game.selectedChip[i].GetComponent<Image>().sprite = new Sprite("chip" + values[i]);
            game.selectedChip[i].GetComponent<HoverButton>().chips = values[i];
        }

        // The wheel: the clip on centerWheel's first child ends with OnXAnimComplete.
        game.wheel = Obj("wheel", root.transform, typeof(WheelSTW)).GetComponent<WheelSTW>();
        game.wheel.coinPSPrefab.AddComponent<ParticleSystem>();
        game.wheel.powerValSprite = new[] { new Sprite("x1"), new Sprite("x2"), new Sprite("x3"), new Sprite("x4"), new Sprite("x5") };
        GameObject spin = Obj("spin", game.wheel.centerWheel.transform, typeof(Image), typeof(Animator), typeof(InnerWheelSTW));
        spin.GetComponent<Animator>().AddClip("SpinWheel", 4f, "OnXAnimComplete");
        game.highlight = Obj("highlight", root.transform, typeof(HighlightSTW)).GetComponent<HighlightSTW>();

        game.winDialog = Obj("winDialog", root.transform, typeof(WindialogSTW)).GetComponent<WindialogSTW>();
        Under(game.winDialog.winDialog1.transform, game.winDialog.winTxt);
        Under(game.winDialog.winDialog2.transform, game.winDialog.winAmout, game.winDialog.totalWinAmout, game.winDialog.powerSpinImage);
        game.winDialog.powerSpinImages = game.wheel.powerValSprite;
        game.winDialog.gameObject.SetActive(false);

        game.secLeftRandom = new Button[3];
        for (int i = 0; i < game.secLeftRandom.Length; i++)
        {
            game.secLeftRandom[i] = Obj("random" + i, root.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        }
        Transform strip = Obj("history", root.transform).transform;
        game.gamePlayHis = new Text[10];
        for (int i = 0; i < game.gamePlayHis.Length; i++)
        {
            game.gamePlayHis[i] = Label(strip, "his" + i, "");
        }
        Btn(root.transform, "infoBtn", BuildInfoPanel(game.infoPanel).OnInfoPressed);
        return root;
    }
}
