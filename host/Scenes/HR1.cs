// The HR1 game prefab (HR1.GameTez, horse race): the horse seats, the chips, the track with its
// horses, ranking board and countdown panel, the result strip, the win dialog and the info panel.
using HR1;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject BuildHR1(Transform prefabs)
    {
        GameObject root = Obj("gameHR", prefabs, typeof(AudioManager_TZ), typeof(GameTez));
        GameTez game = root.GetComponent<GameTez>();
        Under(game.instructionPanel.transform, game.statusMsgTxt);
        Under(game.printerToggles.transform, game.autoClaimToggle, game.printT);

        // Chips: the first is selected at start; child 0 is the face that turns.
        BetChipController_TZ chips = Obj("chips", game.bettingSection.transform, typeof(BetChipController_TZ)).GetComponent<BetChipController_TZ>();
        int[] chipValues = { 10, 50, 100, 500, 1000 };
        chips.betChips = new BetChip_TZ[chipValues.Length];
        for (int i = 0; i < chipValues.Length; i++)
        {
            chips.betChips[i] = Obj("chip" + chipValues[i], chips.transform, typeof(Image), typeof(Button), typeof(BetChip_TZ)).GetComponent<BetChip_TZ>();
            chips.betChips[i].chipValue = chipValues[i];
            chips.betChips[i].enableSprite = new Sprite("chip" + chipValues[i]);
            Label(chips.betChips[i].transform, "face", chipValues[i].ToString());
        }
        game.betChipsController = chips;

        // Seats and horses, named by the 1-based horse number the server draws: a seat's child 1
        // holds the stake (child 0) and the win mark (child 2); its chip images go in child 0.
        TrackController track = Obj("trackSection", root.transform, typeof(TrackController)).GetComponent<TrackController>();
        track.countDownPanel.AddComponent<RaceCountDownPanel>();
        track.countDownPanel.AddComponent<Animator>().AddClip("countdown", 3f, "OnAnimComplete");
        Label(track.countDownPanel.transform, "msg", "Get ready");
        Label(track.resultObj, "number", "");
        track.resultBoard = Obj("resultBoard", track.transform, typeof(ResultBoard_TZ)).GetComponent<ResultBoard_TZ>();
        int horses = 6;
        game.horselist = new HorseData[horses];
        game.betButton = new Button_TZ[horses];
        track.horses = new Horse[horses];
        track.resultBoard.resultObjs = new ResultBoardObj[horses];
        for (int i = 0; i < horses; i++)
        {
            string number = (i + 1).ToString();
            game.horselist[i] = new HorseData { name = "Horse " + number, index = i + 1 };
            Button_TZ seat = Obj(number, game.bettingSection.transform, typeof(Image), typeof(Button), typeof(Button_TZ)).GetComponent<Button_TZ>();
            seat.chipImage.AddComponent<Image>();
            Transform stake = Obj("stake", seat.transform).transform;
            stake.SetSiblingIndex(1);
            Label(stake, "amount", "");
            Obj("frame", stake);
            Label(stake, "win", "WIN");
            game.betButton[i] = seat;
            track.horses[i] = Obj("horse" + number, track.track, typeof(Horse), typeof(Animator)).GetComponent<Horse>();
            track.horses[i].horseIndex = number;
            track.horses[i].reachPos = 1000;
            track.horses[i].GetComponent<Animator>().AddClip("horse" + number, 0.5f, null);
            track.resultBoard.resultObjs[i] = Obj("rank" + i, track.resultBoard.transform, typeof(Image), typeof(ResultBoardObj)).GetComponent<ResultBoardObj>();
        }
        game.trackSection = track;

        // Timer boxes, each a digit as child 0.
        game.timerTxt = Obj("timer", root.transform, typeof(Timer_TZ)).GetComponent<Timer_TZ>();
        game.timerTxt.timerObjects = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            game.timerTxt.timerObjects[i] = Obj("digit" + i, game.timerTxt.transform).transform;
            Label(game.timerTxt.timerObjects[i], "text", "");
        }

        // Result strip, newest first: child 0 the horse, 1 its number, 2 the bonus, 3 the time.
        game.scoreCard = Obj("scoreCard", root.transform, typeof(ScoreCard_TZ)).GetComponent<ScoreCard_TZ>();
        game.scoreCard.bonusImages = new[] { new Sprite("1x"), new Sprite("2x"), new Sprite("3x") };
        game.scoreCard.gamehistoryObjs = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            Transform his = game.scoreCard.gamehistoryObjs[i] = Obj("his" + i, game.scoreCard.transform).transform;
            Label(his, "horse", "");
            Label(his, "number", "");
            Obj("bonus", his, typeof(Image));
            Label(his, "time", "");
        }

        game.prevSpinPanel = Obj("prevSpinPanel", root.transform, typeof(PrevSpinPanel)).GetComponent<PrevSpinPanel>();

        // Win dialog: the badge shows the number (child 0), the finish panel its picture (child 0).
        Windialog_TZ win = Obj("winDialog", game.infoLayer, typeof(Windialog_TZ)).GetComponent<Windialog_TZ>();
        Under(win.betWinPanel.transform, win.winTxt);
        Label(win.horseBadge.transform, "number", "");
        Obj("picture", win.finishPanel.transform, typeof(Image));
        win.bonusSprites = game.scoreCard.bonusImages;
        game.winDialog = win;

        // The info panel carries both panels GameTez asks for.
        BuildInfoPanel(game.infoPanel, true);
        return root;
    }
}
