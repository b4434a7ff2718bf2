/*
 * Makes a history entry selectable: its click handler gives the entry's GameObject name to the
 * info panel as the selected ticket and enables that panel's details button.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(Button))]
public class GameHistoryItem : MonoBehaviour {


    public void selectButton()
    {
        string s = this.transform.name;
        UIManager.Instance.infoPanel.GetComponent<InfoPanel>().selectedTicket = s;
        UIManager.Instance.infoPanel.GetComponent<InfoPanel>().detailsBtn.interactable = true;
        Debug.Log(s);

        if (s != "" || s != null)
        {
            int no = 0;
            // For names of two to five characters, every character but the last is parsed into no,
            // so "123" gives 12; a failed parse leaves 0.
            if (s.Length == 2)
            {
                int.TryParse(s.Substring(0, 1), out no);

            }
            else if (s.Length == 3)
            {
                int.TryParse(s.Substring(0, 2), out no);

            }
            else if (s.Length == 4)
            {
                int.TryParse(s.Substring(0, 3), out no);

            }
            else if (s.Length == 5)
            {
                int.TryParse(s.Substring(0, 4), out no);
            }

        }
    }
}
