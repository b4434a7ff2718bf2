/*
 * Shows a power-spin win. For a multiplier above 1 it displays the base and total win and picks
 * the multiplier's sprite; hiding the dialog resets its scale to 1.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Exceptions;
using UnityEngine;
using UnityEngine.UI;

public class Windialog2X : MonoBehaviour
{
	public Text winAmout;

	public Text totalWinAmout;

	public Sprite[] powerSpinImages;

	public Image powerSpinImage;

	public void SetWinData(string winChips, int powerSpin)
	{
		Debug.Log(winChips + " winchips");
		if (powerSpin > 1)
		{
			// Example: "300" with powerSpin 3 shows 100, 300 and sprite index 2, while "250" gives
			// a truncated 83. winChips must parse as an integer, or int.Parse throws.
			winAmout.text = (int.Parse(winChips) / powerSpin).ToString();
			totalWinAmout.text = winChips;
			powerSpinImage.sprite = powerSpinImages[((powerSpin != 0) ? (powerSpin - 1) : 0)];
		}
	}

	public void DisableDia()
	{
		base.gameObject.SetActive(value: false);
		Resize();
	}

	public void EnableDialog(bool enable)
	{
		base.gameObject.SetActive(enable);
	}

	public void Resize()
	{
		base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
