/*
 * Shows the user name and balance and forwards disconnect clicks to the GameController on "Main
 * Camera". The static Instance is assigned in Start, so it is null before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Galnevio
{
	public class GameUI : MonoBehaviour
	{
		public Text txtUserName;

		public Text txtBalance;

		private GameController gameController;

		private static GameUI instance;

		public static GameUI Instance => instance;

		private void Start()
		{
			instance = this;
			gameController = GameObject.Find("Main Camera").GetComponent<GameController>();
		}

		public void OnDisconnectButtonClick()
		{
			gameController.Disconnect();
		}

		public void UpdateUserName(string name)
		{
			txtUserName.text = name;
		}

		public void UpdateBalance(int bal)
		{
			// The balance goes both to this label and on to UIManager.
			txtBalance.text = System.Convert.ToString(bal);
			UIManager.Instance.UpdateBalance(bal);
		}
	}
}
