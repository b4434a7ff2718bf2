// The AB1 game prefab (SELTEVIO.GameAB, two-digit wheel): the slot prefabs its boards are built
// from, the chips, the random bet buttons, the wheel panel, the result strip and the win dialog.
using SELTEVIO;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject BuildAB1(Transform prefabs)
    {
        GameObject root = Obj("gameAB", prefabs, typeof(AudioManager_SELNENOR), typeof(GameAB));
        GameAB game = root.GetComponent<GameAB>();

        // Slot prefabs, kept under the holder: the Button holds numberSelection; child 0 is the
        // label, 1 the chips, 2 the win. Each board's slots go under an object named "Container".
        foreach (GameObject slot in new[] { game.andarBetSlotPrefab, game.baharBetSlotPrefab, game.doubleBetSlotPrefab })
        {
            slot.transform.SetParent(prefabs, false);
            slot.AddComponent<Image>();
            UnityEventTools.AddPersistentListener(slot.AddComponent<Button>().onClick, slot.AddComponent<ButtonAB>().numberSelection);
            Label(slot.transform, "label", "").gameObject.AddComponent<Outline>();
            Label(slot.transform, "chips", "");
            Label(slot.transform, "win", "");
        }
        game.andarBetContainer.name = game.baharBetContainer.name = game.doubleBetContainer.name = "Container";

        foreach (Button button in new[] { game.clearBtn, game.rebetBtn, game.infoBtn, game.doubleUpBtn, game.removeBtn, game.betBtn, game.exitBtn, game.muteButton })
            button.gameObject.AddComponent<Image>();
        int[] randomSeats = { 5, 10, 15, 20, 25, 50, 75 };
        game.secLeftRandom = new Button[randomSeats.Length];
        for (int i = 0; i < randomSeats.Length; i++)
        {
            game.secLeftRandom[i] = Obj("random" + randomSeats[i], root.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
            Label(game.secLeftRandom[i].transform, "seats", randomSeats[i].ToString());
        }

        // Chips: child 0 is the face that spins.
        game.betChipsController = Obj("chips", root.transform, typeof(BetChipControllerAB)).GetComponent<BetChipControllerAB>();
        int[] chipValues = { 10, 50, 100, 500, 1000 };
        game.betChipsController.betChips = new BetChipAB[chipValues.Length];
        for (int i = 0; i < chipValues.Length; i++)
        {
            BetChipAB chip = Obj("chip" + chipValues[i], game.betChipsController.transform, typeof(Image), typeof(Button), typeof(BetChipAB)).GetComponent<BetChipAB>();
            chip.chips = chipValues[i];
            Label(chip.transform, "face", chipValues[i].ToString());
            game.betChipsController.betChips[i] = chip;
        }

        // The wheel panel slides in for the spin: the two rings, the highlight and the result.
        game.wheelPanel.AddComponent<CanvasGroup>();
        WheelAB wheel = game.wheel.AddComponent<WheelAB>();
        wheel.centerWheel.AddComponent<Animator>();
        wheel.powerValSprite = new[] { new Sprite("1x"), new Sprite("2x"), new Sprite("3x") };
        Obj("midWheel", game.wheel.transform, typeof(SpinWheelnew));
        Obj("innerWheel", game.wheel.transform, typeof(SpinWheelnew));
        game.highlight = Obj("highlight", game.wheelPanel.transform, typeof(Highlight)).GetComponent<Highlight>();
        Label(game.highlight.midHighlight.transform, "digit", "");
        Label(game.highlight.innerHighlight.transform, "digit", "");
        game.highlight.HighlightG.AddComponent<Animator>();
        Under(game.wheelPanel, game.wheel, game.Result.gameObject);

        // Result strip: A digit, B digit, number, bonus, time.
        GameObject history = Obj("history", root.transform);
        game.gamePlayHis = new Transform[20];
        game.spinTime = new Text[20];
        for (int i = 0; i < 20; i++)
        {
            Transform row = Obj("his" + i, history.transform).transform;
            foreach (string part in new[] { "a", "b", "number", "bonus" }) Label(row, part, "");
            game.gamePlayHis[i] = row;
            game.spinTime[i] = Label(row, "time", "");
        }

        game.infoPanel = BuildInfoPanel(Obj("infoPanel", root.transform));
        game.winDialogPrefab.AddComponent<WinDialog>();
        game.winDialogPrefab.name = "winDialog";
        return root;
    }
}
