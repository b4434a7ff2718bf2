// The "wheel" scene: the SmartFox connection, the audio, "Main Camera" with the login and game
// controllers, "Canvas" with the UI hub and its panels, and the game prefabs.
using Galnevio;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildWheel()
    {
        GameObject connection = Root("SFSConnect");
        connection.AddComponent<SFSConnect>();
        GameObject audio = Root("AudioManager");
        audio.AddComponent<AudioManager>();

        GameObject camera = Root("Main Camera");
        camera.AddComponent<AudioSource>();
        // Kept in a local because the login form, retry button and message box below are wired to
        // this controller.
        LoginController loginController = camera.AddComponent<LoginController>();
        // Set in the inspector: the player sees power spins and bonus marks.
        camera.AddComponent<GameController>().playerBonus = true;

        GameObject canvas = Root("Canvas");
        GameManager gameManager = canvas.AddComponent<GameManager>();
        UIManager ui = canvas.AddComponent<UIManager>();
        canvas.AddComponent<GameUI>();

        // Prefabs are assets: kept under an inactive holder, they never wake; their copies do.
        GameObject prefabs = Root("Prefabs");

        // Login form: the controller's fields live on the form.
        Login login = ui.login.AddComponent<Login>();
        login.loaderAnim.SetActive(false);
        // The controller's name and password inputs, login button and error text are placed under
        // the login form. The message box also goes under the form, with the error text inside it,
        // so the form is shown and hidden as one unit.
        Under(login, loginController.nameInput, loginController.passInput, loginController.loginButton, loginController.loginErrorTxt);
        Under(login.gameObject, loginController.msgBox);
        Under(loginController.msgBox.transform, loginController.errorText);
        loginController.msgBox.SetActive(false);
        // AddPersistentListener writes the listener into the serialized event, so it is saved with
        // the scene; a runtime AddListener would not be.
        UnityEventTools.AddPersistentListener(loginController.loginButton.onClick, loginController.OnLoginButtonClick);
        // The old toggle object is destroyed and ui.rememberMeT is pointed at the form's own
        // toggle, so the field refers to the toggle the player sees. The same swap is done for
        // keyBtn and AlertBox below.
        Object.Destroy(ui.rememberMeT.gameObject);
        ui.rememberMeT = login.rememberMe;
        // The toggle's new value is dropped, because RemeberToggle takes no argument.
        UnityEventTools.AddPersistentListener(login.rememberMe.onValueChanged, on => ui.RemeberToggle());
        ui.gameVersion = new[] { Label(login.transform, "version", "") };
        ui.signupPanel.AddComponent<Signup>();

        // Lobby: a tile per room.
        LobbyCS lobby = ui.lobby.AddComponent<LobbyCS>();
        // The tile is created under Prefabs, so it is never shown itself; the lobby gets it as
        // gameTilePrefab.
        GameObject tile = Obj("gameTile", prefabs.transform, typeof(Image), typeof(ImageHover));
        Label(tile.transform, "name", "");
        lobby.gameTilePrefab = tile.GetComponent<ImageHover>();

        // Header: child 0 is the lobby bar, child 1 the game bar.
        GameObject headerObj = Obj("header", canvas.transform);
        // Creating lobbyBar before gameBar is what makes them children 0 and 1 of the header.
        // Swapping these two lines swaps the indexes.
        GameObject lobbyBar = Obj("lobbyBar", headerObj.transform);
        GameObject gameBar = Obj("gameBar", headerObj.transform);
        Header header = headerObj.AddComponent<Header>();
        ui.header = header;
        Under(lobbyBar.transform, header.keyBtn);
        UnityEventTools.AddPersistentListener(header.keyBtn.onClick, header.OnPasswordChange);
        Object.Destroy(ui.keyBtn);
        ui.keyBtn = header.keyBtn.gameObject;
        Btn(lobbyBar.transform, "logoutBtn", header.CloseLobby);
        // The lobby's exit button and the game bar's close button both send the same close-game
        // request.
        Btn(lobbyBar.transform, "exitBtn", gameManager.closeGameRequest);
        Btn(gameBar.transform, "closeBtn", gameManager.closeGameRequest);
        Btn(headerObj.transform, "muteBtn", gameManager.Mute);

        // Connection panels and dialogs.
        Label(ui.retryConPanel.transform, "msg", "Connecting...");
        ui.retryConPanel.SetActive(false);
        Label(ui.networkErrorPanel.transform, "msg", "Network error");
        // The retry button gets two listeners: the first closes the error panel, and the
        // persistent one added next asks the login controller to reconnect.
        Button retry = Btn(ui.networkErrorPanel.transform, "retryBtn", () => gameManager.closeGO(ui.networkErrorPanel));
        UnityEventTools.AddPersistentListener(retry.onClick, loginController.Reconnect);
        ui.networkErrorPanel.SetActive(false);
        ui.gameLoader.AddComponent<GenericLoader>();
        Label(ui.passwordDialog.transform, "msg", "Change password");
        Btn(ui.passwordDialog.transform, "closeBtn", () => gameManager.closeGO(ui.passwordDialog));
        Label(ui.exitPopup.transform, "msg", "Exit?");
        Btn(ui.exitPopup.transform, "yesBtn", gameManager.Exit);
        Btn(ui.exitPopup.transform, "noBtn", () => gameManager.closeGO(ui.exitPopup));
        Object.Destroy(gameManager.AlertBox);
        // From here on, GameManager's alert box is the exit popup.
        gameManager.AlertBox = ui.exitPopup;
        UpdateDialog updateDialog = ui.updateDialog.AddComponent<UpdateDialog>();
        // The download path is appended to ServerUrl.
        updateDialog.url = ServerUrl + "/games/update.apk";
        Btn(ui.updateDialog.transform, "closeBtn", updateDialog.Close);
        ui.updateDialog.SetActive(false);
        ui.alertDialog.AddComponent<AlertDialog>();
        ui.alertDialog.SetActive(false);
        Obj("bg", ui.popUpMsg.transform, typeof(Image));
        Obj("icon", ui.popUpMsg.transform, typeof(Image));
        Label(ui.popUpMsg.transform, "msg", "");
        ui.popUpMsg.SetActive(false);

        // Games: the prefabs UIManager instantiates under "Canvas".
        Object.Destroy(ui.gameAB); ui.gameAB = BuildAB1(prefabs.transform);
        Object.Destroy(ui.gameABC); ui.gameABC = BuildABC1(prefabs.transform);
        // BuildJJ runs twice, so gameJJ and gameJJ2 are two separate copies.
        Object.Destroy(ui.gameJJ); Object.Destroy(ui.gameJJ2); ui.gameJJ = BuildJJ(prefabs.transform); ui.gameJJ2 = BuildJJ(prefabs.transform);
        Object.Destroy(ui.gameS2W2); ui.gameS2W2 = BuildSTW1(prefabs.transform);
        Object.Destroy(ui.gameTFC); ui.gameTFC = BuildTFC1(prefabs.transform);
        Object.Destroy(ui.game90); ui.game90 = BuildTC1(prefabs.transform);
        Object.Destroy(ui.gameHR); ui.gameHR = BuildHR1(prefabs.transform);
        Object.Destroy(ui.gameR); ui.gameR = BuildRT1(prefabs.transform);
        // One builder makes both card games: 16 cards for game16C and 52 for game52C.
        Object.Destroy(ui.game16C); Object.Destroy(ui.game52C); ui.game16C = BuildCards(prefabs.transform, 16); ui.game52C = BuildCards(prefabs.transform, 52);
        Object.Destroy(ui.gameDC1); ui.gameDC1 = BuildDC1(prefabs.transform);
        GameObject[] games = { ui.game90, ui.gameS2W, ui.gameS2W2, ui.gameJJ, ui.gameJJ2, ui.game16C, ui.game52C, ui.gameDC1, ui.gameR, ui.gameABC, ui.gameTFC, ui.gameHR, ui.gameAB };
        // Moves every listed game object under the Prefabs holder.
        foreach (GameObject game in games) Under(prefabs, game);

        // The four roots are activated only after all fields and listeners are set. Prefabs is not
        // among them.
        connection.SetActive(true);
        audio.SetActive(true);
        camera.SetActive(true);
        canvas.SetActive(true);
    }
}
