/*
 * Manages ten triple-number panels and their tab headers. Switching activates one panel and marks
 * its header selected. Each other header gets the bet sprite if any of its hundred seats has a
 * positive stake in UIManager.seatBetDict, otherwise the plain one. ChangeTabSprite sets both the
 * header look and the Tab flags that the hover code reads. Panel index, tab index and the hundreds
 * digit of a three-digit seat are the same number; the chosen index is kept in
 * UIManager.tripleBetTabIndex for Reset.
 */
using Galnevio;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class tripleNumberPanelSwitch : MonoBehaviour
{
    /// <summary>
    /// Indexed 0 to 9 like tripleBetTabHeader; the loops here expect ten entries in each.
    /// </summary>
    public GameObject[] tripleNumberPan;
    public Button[] tripleBetTabHeader;

    public Sprite enableSprite;
    public Sprite disableSprite;
    public Sprite betSprite;
    public Sprite highlightedSprite;

    public enum TabState { HIGHLIGHTED, SELECTED, UNSELECTED, BET };

    /// <summary>
    /// Same panel and header update as panSwitcher, without the tab sound and scale reset.
    /// </summary>
    public void Switch(int panNo)
    {
        for (int i = 0; i < 10; ++i)
        {
            // Every panel is turned off first, so only panNo stays active; an index outside 0 to 9
            // leaves all hidden.
            tripleNumberPan[i].SetActive(false);

            if (i == panNo)
            {
                this.ChangeTabSprite(i, TabState.SELECTED);
                tripleNumberPan[panNo].SetActive(true);
            }
            else
            {
                if (IsBetExists(i))
                {
                    this.ChangeTabSprite(i, TabState.BET);
                }
                else
                {
                    this.ChangeTabSprite(i, TabState.UNSELECTED);
                }
            }
        }

        var gc = Galnevio.GameController.Instance;
        UIManager.Instance.tripleBetTabIndex = panNo;
    }

    public void panSwitcher(int panNo)
    {
        AudioManager.Instance.PlayMusic(GameUtils.Music.TAB);

        for (int i = 0; i < 10; ++i)
        {
            tripleNumberPan[i].SetActive(false);

            if (i == panNo)
            {
                this.ChangeTabSprite(i, TabState.SELECTED);
                tripleNumberPan[panNo].SetActive(true);
            }
            else
            {
                if (IsBetExists(i))
                {
                    this.ChangeTabSprite(i, TabState.BET);
                }
                else
                {
                    this.ChangeTabSprite(i, TabState.UNSELECTED);
                }
            }
        }
        var gc = Galnevio.GameController.Instance;

        var tab = this.GetTabById(panNo);
        // Scale is set twice with no tween between, so the panel ends at full scale.
        tab.transform.localScale = new Vector3(0.1f, 1f, 1f);
        tab.transform.localScale = new Vector3(1f, 1f, 1f);

        UIManager.Instance.tripleBetTabIndex = panNo;
    }

    /// <summary>
    /// Returns the panel object, not its header, for an index 0 to 9, and null for any other index.
    /// </summary>
    public GameObject GetTabById(int panelIndex)
    {
        for (int i = 0; i < 10; ++i)
        {
            if (i == panelIndex)
            {
                return tripleNumberPan[i];
            }
        }

        return null;
    }

    public bool IsBetExists(int panelIndex)
    {
        var gc = Galnevio.GameController.Instance;

        // Tab 2 covers seats "200" to "299"; tab 0 covers "000" to "099".
        var min = panelIndex * 100;
        var max = min + 100;


        bool isBet = false;
        for (int i = min; i < max; ++i)
        {
            var seat = i.ToString("D3");
            // Only a positive stake counts; an entry of 0 does not mark the tab.
            if (UIManager.Instance.seatBetDict.ContainsKey(seat) && UIManager.Instance.seatBetDict[seat] > 0)
            {
                isBet = true;
                break;
            }
        }

        return isBet;
    }

    public void ChangeTabSprite(int tabIndex, TabState tabState)
    {
        var tabHeader = this.tripleBetTabHeader[tabIndex];
        var rect = tabHeader.GetComponent<RectTransform>();
        var image = tabHeader.GetComponent<Image>();
        var tab = tabHeader.GetComponent<Tab>();

        // BET keeps the header text colours of the previous state; HIGHLIGHTED has no case and
        // changes nothing in either switch.
        switch(tabState)
        {
            case TabState.SELECTED:

                image.sprite = enableSprite;
                rect.localPosition = new Vector2(rect.localPosition.x, 1);
                tabHeader.transform.GetChild(0).GetComponent<Text>().color = Color.black;
                tabHeader.transform.GetChild(0).GetComponent<Shadow>().effectColor = Color.white;
                break;

            case TabState.UNSELECTED:

                image.sprite = disableSprite;
                rect.localPosition = new Vector2(rect.localPosition.x, 2f);
                tabHeader.transform.GetChild(0).GetComponent<Text>().color = Color.white;
                tabHeader.transform.GetChild(0).GetComponent<Shadow>().effectColor = Color.black;
                break;

            case TabState.BET:

                image.sprite = betSprite;
                rect.localPosition = new Vector2(rect.localPosition.x, 1);
                break;
        }

        
        switch (tabState)
        {
            case TabState.SELECTED:
                tab.isSelected = true;
                tab.isBet = false;
                break;

            case TabState.BET:
                tab.isSelected = false;
                tab.isBet = true;
                break;

            case TabState.UNSELECTED:

                tab.isSelected = false;
                tab.isBet = false;
                break;
        }
    }


    /// <summary>
    /// Repaints headers from the stored tab index, ignoring bets, so every other tab is drawn
    /// plain.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < 10; ++i)
        {
            if (UIManager.Instance.tripleBetTabIndex == i)
            {
                this.ChangeTabSprite(i, TabState.SELECTED);
            }
            else
            {
                this.ChangeTabSprite(i, TabState.UNSELECTED);
            }
        }

    }



    /// <summary>
    /// Sets only the tabState fields, tab 0 to SELECTED and the rest to UNSELECTED; sprites and the
    /// isSelected and isBet flags stay as they are.
    /// </summary>
    public void ResetTabs()
    {

        for (int i = 0; i < 10; ++i)
        {
            if (i == 0)
            {
                this.tripleBetTabHeader[i].GetComponent<Tab>().tabState = TabState.SELECTED;
            }
            else
            {
                this.tripleBetTabHeader[i].GetComponent<Tab>().tabState = TabState.UNSELECTED;
            }   
        }
    }
}
