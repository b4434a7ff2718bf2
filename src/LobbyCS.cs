using Galnevio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby: one tile per room the user may play, from GameController.assginedGames. A tile click
/// asks the server to join that room; LoginController opens the game when the join arrives.
/// </summary>
public class LobbyCS : MonoBehaviour
{
    public ImageHover gameTilePrefab;
    public Transform gameTiles;

    /// <summary>
    /// Called when the lobby room is joined, after login and after leaving a game.
    /// </summary>
    public void OnLobbyJoined()
    {
        UIManager.Instance.RestLoginAndLobby(false, true);
        UIManager.Instance.EnableHeader(true);
        UIManager.Instance.SwitchTab(true, UIManager.Instance.gameType);

        foreach (Transform tile in gameTiles)
        {
            Destroy(tile.gameObject);
        }
        for (int i = 0; i < GameController.Instance.assginedGames.Count; i++)
        {
            string room = GameController.Instance.assginedGames[i];
            ImageHover tile = Instantiate(gameTilePrefab, gameTiles);
            tile.name = room;
            tile.gameName = room;
            tile.index = i;
            tile.GetComponentInChildren<Text>().text = room;
            tile.onClick = OnGameSelected;
        }
    }

    void OnGameSelected(string gameName, int index)
    {
        SFSConnect.Instance.JoinRoom(gameName);
    }
}
