/*
 * Clicking this chip button makes its chips value UIManager's current chip. It also clears the
 * selected flag and scale on the other chip buttons, plays the chip sound and moves the active
 * game's chip highlight onto it. Which component holds the remove-mode flag and the highlight
 * depends on UIManager's gameType. For the JJ game types, Update keeps the shared highlight on the
 * selected button every frame. A scale of 0.95 gives the pressed look and 1 is the rest state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HoverButton : HandCursorButton, IPointerEnterHandler,IEventSystemHandler, IPointerExitHandler
{
    /// <summary>
    /// Set by SelectChip on the clicked button after it clears the flag on its siblings, or on the
    /// selectedChip entries for RT1. Update and OnPointerExit read it.
    /// </summary>
    public bool selected { get; set; } = false;
    /// <summary>
    /// The chip value this button stands for; a click copies it into UIManager.curChip.
    /// </summary>
    public int chips = 0;

    void Start()
    {
        // The lambda reads the chips field when the click fires, not when Start runs, so a later
        // change to chips still takes effect.
        transform.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => SelectChip(chips));
    }

    void Update()
    {
        // Only the JJ game types do per-frame work; every other gameType leaves the highlight
        // wherever SelectChip put it.
        switch(UIManager.Instance.gameType)
        {
            case GameUtils.GameType.GameJJ:
            case GameUtils.GameType.GameJJ16C:
            case GameUtils.GameType.GameJJ52C:
            case GameUtils.GameType.GameJJ2:
                // Repeated every frame so the highlight follows the button's local position if the
                // button moves. Unselected buttons never touch the highlight.
                if (selected)
                    UIManager.Instance.chipHighlight.localPosition = transform.localPosition;
                break;
        }
    }

    /// <summary>
    /// Declared with new while the interface is listed again on this class, so the event system
    /// calls this method; it only forwards to the base behaviour.
    /// </summary>
    public new void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
    }

    public void Down()
    {
        // Pressed look; Up puts the scale back to 1.
        transform.localScale = new Vector3(.95f, .95f, .95f);
    }

    public void Up()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public new void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        // A selected chip keeps the scale SelectChip gave it, so only unselected chips are reset
        // when the pointer leaves.
        if(!selected)
            transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        transform.localScale = new Vector3(.95f, .95f, .95f);
    }

    /// <summary>
    /// Each game type turns off remove mode, resets the other chips, stores the chip value and
    /// shows that game's highlight at this button. Only the component that owns the flag and the
    /// highlight differs between the cases.
    /// </summary>
    private void SelectChip(int chip)
    {
        // Shrinks first; every handled case ends by setting scale 1 again, so only a gameType with
        // no case below leaves the button at 0.95.
        transform.localScale = new Vector3(.95f, .95f, .95f);
        switch(UIManager.Instance.gameType)
        {
            case GameUtils.GameType.TRIPLE_CHANCE:
                {
                    UIManager.Instance.game.GetComponent<Game>().RemoveMode = false;

                    // The remove button is enabled only when at least one seat already holds a
                    // bet; with an empty seatBetDict its state is left unchanged.
                    if (UIManager.Instance.seatBetDict.Count > 0)
                        UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
                    AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                    int count = transform.parent.childCount;

                    // Resets the scale of every child of the parent, this button included, and
                    // clears selected on those that have a HoverButton. Other children only get
                    // the scale reset.
                    for (int i = 0; i < count; i++)
                    {
                        transform.parent.GetChild(i).transform.localScale = new Vector3(1f,1f,1f);
                        if (transform.parent.GetChild(i).GetComponent<HoverButton>())
                            transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                    }
                    UIManager.Instance.curChip = chip;
                    transform.localScale = new Vector3(1f, 1f, 1f);

                    UIManager.Instance.game.GetComponent<Game>().chipHighLight.SetActive(true);
                    // The highlight takes this button's world position, not its local one.
                    UIManager.Instance.game.GetComponent<Game>().chipHighLight.transform.position = transform.position;
                    selected = true;
                    break;
                }
            // Same steps as TRIPLE_CHANCE, but the remove flag and highlight live on the GameSpin
            // component.
            case GameUtils.GameType.GameS2W:
            case GameUtils.GameType.GameS2W2:
                {
                    UIManager.Instance.game.GetComponent<STW2.GameSpin>().RemoveMode = false;

                    if (UIManager.Instance.seatBetDict.Count > 0)
                        UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
                    AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);

                    int count = transform.parent.childCount;

                    for (int i = 0; i < count; i++)
                    {
                        transform.parent.GetChild(i).transform.localScale = new Vector3(1f, 1f, 1f);
                        if (transform.parent.GetChild(i).GetComponent<HoverButton>())
                            transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                    }

                    UIManager.Instance.curChip = chip;
                    transform.localScale = new Vector3(1f, 1f, 1f);

                    UIManager.Instance.game.GetComponent<STW2.GameSpin>().chipHighLight.SetActive(true);
                    UIManager.Instance.game.GetComponent<STW2.GameSpin>().chipHighLight.transform.position = transform.position;
                    selected = true;
                    break;
                }
            // DOUBLE_CHANCE keeps its remove flag on UIManager and its highlight on GameDCPrint.
            case GameUtils.GameType.DOUBLE_CHANCE:
                {
                    UIManager.Instance.RemoveMode = false;

                    if(UIManager.Instance.seatBetDict.Count > 0)
                        UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
                    AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                    int count = transform.parent.childCount;

                    for (int i = 0; i < count; i++)
                    {
                        transform.parent.GetChild(i).transform.localScale = new Vector3(1f,1f,1f);
                        if (transform.parent.GetChild(i).GetComponent<HoverButton>())
                            transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                    }
                    UIManager.Instance.curChip = chip;
                    transform.localScale = new Vector3(1f, 1f, 1f);

                    UIManager.Instance.game.GetComponent<GameDCPrint>().chipHighLight.SetActive(true);
                    UIManager.Instance.game.GetComponent<GameDCPrint>().chipHighLight.transform.position = transform.position;
                    selected = true;
                    break;
                }
            case GameUtils.GameType.GameJJ:
            case GameUtils.GameType.GameJJ16C:
            case GameUtils.GameType.GameJJ52C:
            case GameUtils.GameType.GameJJ2:
                {
                    UIManager.Instance.RemoveMode = false;

                    if(UIManager.Instance.seatBetDict.Count > 0)
                        UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
                    AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                    int count = transform.parent.childCount;

                    for (int i = 0; i < count; i++)
                    {
                        transform.parent.GetChild(i).transform.localScale = new Vector3(1f,1f,1f);
                        if (transform.parent.GetChild(i).GetComponent<HoverButton>())
                            transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                    }

                    UIManager.Instance.curChip = chip;
                    transform.localScale = new Vector3(1f, 1f, 1f);

                    // The JJ types share UIManager's chipHighlight, which Update then keeps on the
                    // selected button.
                    UIManager.Instance.chipHighlight.gameObject.SetActive(true);
                    UIManager.Instance.chipHighlight.position = transform.position;
                    selected = true;
                    break;
                }
            case GameUtils.GameType.RT1:
                {
                    // RT1 resets the buttons listed in UIManager.selectedChip rather than the
                    // parent's children. Each entry needs a HoverButton, or the selected
                    // assignment fails.
                    for (int i = 0; i < UIManager.Instance.selectedChip.Length; i++)
                    {
                        UIManager.Instance.selectedChip[i].transform.localScale = new Vector3(1f, 1f, 1f);
                        UIManager.Instance.selectedChip[i].transform.GetComponent<HoverButton>().selected = false;
                    }

                    AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                    UIManager.Instance.curChip = chips;
                    // GameR places the highlight itself. This case never checks seatBetDict and
                    // never enables the remove button.
                    UIManager.Instance.game.GetComponent<GameR>().SetChipHighLightPos(this.transform);
                    UIManager.Instance.RemoveMode = false;

                    UIManager.Instance.game.GetComponent<GameR>().chipHightLight.gameObject.SetActive(true);
                    selected = true;
                    break;
                }
        }
    }
}
