/*
 * Fills the total, single, double and triple win labels and shows or hides the dialog; hiding also
 * resets its scale to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinDialog : MonoBehaviour
{
	public Text winTxt;

	public Text winSingleTxt;

	public Text winDoubleTxt;

	public Text winTripleTxt;

	public void SetWinData(string winChips, string singleWinChips, string doubleWinChips, string tripleWinChips)
	{
		// Unity's object test treats an unassigned label as false, so that label is skipped
		// instead of throwing.
		if (winTxt)
		{
			winTxt.text = winChips;
		}
		if (winSingleTxt)
		{
			winSingleTxt.text = singleWinChips;
		}
		if (winDoubleTxt)
		{
			winDoubleTxt.text = doubleWinChips;
		}
		if (winTripleTxt)
		{
			winTripleTxt.text = tripleWinChips;
		}
	}

	public void DisableDia()
	{
		base.gameObject.SetActive(value: false);
		Resize();
	}

	public void Resize()
	{
		base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	public void EnableDialog(bool enable)
	{
		base.gameObject.SetActive(enable);
	}
}
