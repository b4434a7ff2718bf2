/*
 * Runs the top bar: it exposes itself as a static instance, closes the running game or logs out on
 * request, opens the password dialog, and enables or hides header parts when switching between
 * games and the lobby.
 */
using Galnevio;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

public class Header : MonoBehaviour
{
    public static Header ins { get; set; }

    public Button keyBtn;
    public Image welcomeImg;
    public GameObject balance;
    public Text usernameTxt, balTxt, balChipTxt, amuseTxt;

    void Awake()
    {
        ins = this;
    }

    public void CloseTripleChance()
    {
        // GameActive is cleared locally before the close_game request is sent, without waiting for
        // a reply.
        UIManager.Instance.GameActive = false;

        SFSObject o = new SFSObject();
        o.PutUtfString("cmd", "close_game");
        SFSConnect.Instance.SendExtensionRequest("close_game", o);
    }

    public void CloseLobby()
    {
        SFSConnect.Instance.SendLogoutRequest();
    }

    public void OnPasswordChange()
    {
        UIManager.Instance.passwordDialog.SetActive(true);
    }



    /// <summary>
    /// Only triple and double chance change the header; SwitchToLobby re-enables the key button but
    /// not the text or image hidden here.
    /// </summary>
    public void SwitchGame(GameUtils.GameType gameType) {
        switch (gameType) {
            case GameUtils.GameType.TRIPLE_CHANCE:
                keyBtn.GetComponent<Button>().interactable = false;
                break;
            case GameUtils.GameType.DOUBLE_CHANCE:
                amuseTxt.gameObject.SetActive(false);
                keyBtn.GetComponent<Button>().interactable = false;
                welcomeImg.enabled = false;
                break;
        }
    }

    public void SwitchToLobby() {
        keyBtn.GetComponent<Button>().interactable = true;
    }
}
