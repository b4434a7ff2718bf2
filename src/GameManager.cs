/*
 * Holds app-level controls for the scene: mute toggling, closing the current game or quitting, the
 * exit alert, and a timed progress sequence on the shared game loader. It reaches the server
 * through SFSConnect and most UI state through UIManager, and is itself reached through a lazily
 * found static instance. Closing an active game keeps the session, while the other close and exit
 * paths send a logout.
 */
using Galnevio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static lists of button components by game type, shared by every instance; nothing in this
    /// class fills or reads them.
    /// </summary>
    public static List<UISetup> clearbtn = new List<UISetup>();
    public static List<Button_STW> clearbtnSTW = new List<Button_STW>();
    public static List<STW2.ButtonSTW> clearbtnSTW2 = new List<STW2.ButtonSTW>();
    public static List<ButtonJJ> clearbtnJJ = new List<ButtonJJ>();
    public static List<GroupButtonJJ> clearbtnCJJ = new List<GroupButtonJJ>();
    public static List<Button52C> clearbtn52C = new List<Button52C>();
    public static List<BetButton> clearBtnR = new List<BetButton>();
    public static List<ButtonConnecter> clearBtnCR = new List<ButtonConnecter>();

    private static GameManager Gm;

    /// <summary>
    /// Found with FindObjectOfType on first use and cached; Unity's null check on a destroyed
    /// object makes it search again, and it returns null if no GameManager exists.
    /// </summary>
    public static GameManager instatnce
    {
        get
        {
            if (Gm == null)
            {
                Gm = FindObjectOfType<GameManager>();
            }
            return Gm;
        }
    }

    public GameObject AlertBox;
    public Text AlertMsg;

    void Start()
    {
        AlertBox.SetActive(false);
    }

    /// <summary>
    /// Audio sources take the flag's value from before the toggle: with muteB false each source is
    /// disabled, muteB becomes true, UIManager gets true and AudioManager gets false.
    /// </summary>
    public void Mute()
    {
        foreach (AudioSource aud in FindObjectsOfType<AudioSource>())
        {
            aud.enabled = UIManager.Instance.muteB;
        }

        UIManager.Instance.muteB = !UIManager.Instance.muteB;
        UIManager.Instance.Mute(UIManager.Instance.muteB);
        AudioManager.Instance.Mute(!UIManager.Instance.muteB);
    }


    public void closeGameRequest()
    {
        if (UIManager.Instance.GameActive)
        {
            // The coroutine runs alongside the following calls, so the close_game request goes out
            // at once, not after the loader finishes.
            StartCoroutine(closingLoader());
            Header.ins.CloseTripleChance();

            GameObject.Find("Main Camera").GetComponent<LoginController>().loginErrorTxt.text = "";
        }
        else
        {
            SFSConnect.Instance.SendLogoutRequest();
            UIManager.Instance.ClearGame();
            GameObject.Find("Main Camera").GetComponent<GameController>().RemoveListener();
            GameObject.Find("Main Camera").GetComponent<LoginController>().loginErrorTxt.text = "";
            SFSConnect.Instance.OnApplicationQuit();
            Application.Quit();
        }
    }

    /// <summary>
    /// Shows the loader for about three seconds, raising progress in three random steps up to at
    /// most 0.95 before hiding it; GenericLoader copies progress to its slider each frame.
    /// </summary>
    private IEnumerator closingLoader()
    {
        UIManager.Instance.gameLoader.SetActive(true);
        UIManager.Instance.gameLoader.GetComponent<GenericLoader>().SetProgress(Random.Range(0.25f, 0.45f));
        yield return new WaitForSeconds(0.5f);

        UIManager.Instance.gameLoader.GetComponent<GenericLoader>().SetProgress(Random.Range(0.45f, 0.75f));
        yield return new WaitForSeconds(1f);

        UIManager.Instance.gameLoader.GetComponent<GenericLoader>().UpdateText("LOADING...");
        UIManager.Instance.gameLoader.GetComponent<GenericLoader>().SetProgress(Random.Range(0.75f, 0.95f));
        yield return new WaitForSeconds(1f);

        UIManager.Instance.gameLoader.SetActive(false);
        yield return new WaitForSeconds(0.5f);
    }

    public void closeGO(GameObject other) {
        other.SetActive(false);
    }

    public void Exit()
    {
        AlertBox.SetActive(false);
        // Quits the application only when the login screen is active; otherwise it sends the
        // logout request and keeps running.
        if (UIManager.Instance.login.activeSelf)
        {
            SFSConnect.Instance.SendLogoutRequest();
            UIManager.Instance.ClearGame();
            GameObject.Find("Main Camera").GetComponent<GameController>().RemoveListener();
            GameObject.Find("Main Camera").GetComponent<LoginController>().loginErrorTxt.text = "";
            SFSConnect.Instance.OnApplicationQuit();
            Application.Quit();
        }
        else
        {
            SFSConnect.Instance.SendLogoutRequest();
        }
    }

}
