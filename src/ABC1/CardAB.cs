/*
 * Shows one playing card as a UI Image by choosing a sprite from GameAB's four per-suit sprite
 * arrays. Each array is indexed 0 for ACE through 12 for KING. A card can be set exactly, set to a
 * given rank in any suit except the one passed, or set to a random card whose rank differs from a
 * given one. Private helpers turn suits and ranks into indexes and back. The CanvasGroup toggle
 * hides or shows the card without deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
namespace ABC1
{
    public class CardAB : MonoBehaviour
    {
        public CardSuite cardSuite;
        public CardValue cardValue;

        GameAB gameS
        {
            get
            {
                return GetComponentInParent<GameAB>();
            }
        }
        /// <summary>
        /// Sets the exact suit and rank passed, then shows the matching sprite, for example Heart
        /// with QUEEN uses heartSprites[11]. An unlisted suit leaves the previous sprite in place.
        /// </summary>
        public void UpdateCardValue(CardSuite cardS, CardValue cardV)
        {
            cardSuite = cardS;
            cardValue = cardV;
            switch (cardSuite)
            {
                case CardSuite.Spade:
                    GetComponent<Image>().sprite = gameS.spadeSprites[GetCurrentCardValue(cardValue)];
                    break;
                case CardSuite.Heart:
                    GetComponent<Image>().sprite = gameS.heartSprites[GetCurrentCardValue(cardValue)];
                    break;
                case CardSuite.Club:
                    GetComponent<Image>().sprite = gameS.clubSprites[GetCurrentCardValue(cardValue)];
                    break;
                case CardSuite.Diamond:
                    GetComponent<Image>().sprite = gameS.diamondSprites[GetCurrentCardValue(cardValue)];
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Keeps the rank but picks, with equal chance, one of the three suits other than cardS.
        /// For Spade, which maps to index 1, the candidates are 0, 2 and 3, meaning Heart, Diamond
        /// or Club. The stored cardSuite is the picked suit, not the one passed in.
        /// </summary>
        public void UpdateWinCardValue(CardSuite cardS, CardValue cardV)
        {
            
            List<int> tempCardSuite = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                if (GetCurrentCardSuite(cardS) != i)
                {
                    tempCardSuite.Add(i);
                }
            }
           
            // Unity's integer Random.Range excludes its upper bound, so every index in the list
            // can be drawn and none past its end.
            cardSuite = GetCardSuiteObj(tempCardSuite[Random.Range(0, tempCardSuite.Count)]);
            cardValue = cardV;
            switch (cardSuite)
            {
                case CardSuite.Spade:
                    GetComponent<Image>().sprite = gameS.spadeSprites[GetCurrentCardValue(cardValue)];
                    break;
                case CardSuite.Heart:
                    GetComponent<Image>().sprite = gameS.heartSprites[GetCurrentCardValue(cardValue)];
                    break;
                case CardSuite.Club:
                    GetComponent<Image>().sprite = gameS.clubSprites[GetCurrentCardValue(cardValue)];
                    break;
                case CardSuite.Diamond:
                    GetComponent<Image>().sprite = gameS.diamondSprites[GetCurrentCardValue(cardValue)];
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Picks a rank other than exValue and a suit from all four. For exValue KING, index 12 is
        /// left out and 0 through 11 remain. The suit list always holds 0 to 3, so this is the same
        /// as drawing one of four suits.
        /// </summary>
        public void UpdateRandomCard(CardValue exValue)
        {
            List<int> tempCardValue = new List<int>();

            for (int i = 0; i < 13; i++)
            {
                if (GetCurrentCardValue(exValue) != i)
                {
                   
                    tempCardValue.Add(i);
                }
            }

            List<int> tempCardSuite = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                tempCardSuite.Add(i);
            }
            cardSuite = GetCardSuiteObj(tempCardSuite[Random.Range(0, tempCardSuite.Count)]);
            cardValue = GetCardValueObj(tempCardValue[Random.Range(0, tempCardValue.Count)]);

            switch (cardSuite)
            {
                case CardSuite.Spade:
                    GetComponent<Image>().sprite = gameS.spadeSprites[GetCurrentCardValue(cardValue)];
                    break;
                case CardSuite.Heart:
                    GetComponent<Image>().sprite = gameS.heartSprites[GetCurrentCardValue(cardValue)];
                    break;
                case CardSuite.Club:
                    GetComponent<Image>().sprite = gameS.clubSprites[GetCurrentCardValue(cardValue)];
                    break;
                case CardSuite.Diamond:
                    GetComponent<Image>().sprite = gameS.diamondSprites[GetCurrentCardValue(cardValue)];
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only alpha and raycast blocking change, so a hidden card keeps its GameObject active and
        /// its sprite but is invisible and cannot be clicked.
        /// </summary>
        public void ShowCard(bool show)
        {
            if (show)
            {
                GetComponent<CanvasGroup>().alpha = 1;
                GetComponent<CanvasGroup>().blocksRaycasts = true;
                GetComponent<CanvasGroup>().interactable = true;
            }
            else
            {
                GetComponent<CanvasGroup>().alpha = 0;
                GetComponent<CanvasGroup>().blocksRaycasts = false;
                GetComponent<CanvasGroup>().interactable = false;
            }
        }
        /// <summary>
        /// Inverse of GetCurrentCardSuite: 0 Heart, 1 Spade, 2 Diamond, 3 Club. Any other number
        /// gives Heart.
        /// </summary>
        CardSuite GetCardSuiteObj(int cSuite)
        {
            CardSuite tempVal = CardSuite.Heart;
            switch (cSuite)
            {
                case 0:
                    tempVal = CardSuite.Heart;
                    break;
                case 1:
                    tempVal = CardSuite.Spade;
                    break;
                case 2:
                    tempVal = CardSuite.Diamond;
                    break;
                case 3:
                    tempVal = CardSuite.Club;
                    break;
                default:
                    break;
            }
            return tempVal;
        }
        /// <summary>
        /// Inverse of GetCurrentCardValue. Numbers outside 0 to 12 give ACE.
        /// </summary>
        CardValue GetCardValueObj(int cValue)
        {
            CardValue tempVal = CardValue.ACE;
            switch (cValue)
            {
                case 0:
                    tempVal = CardValue.ACE;
                    break;
                case 1:
                    tempVal= CardValue.TWO;
                    break;
                case 2:
                    tempVal = CardValue.THREE;
                    break;
                case 3:
                    tempVal = CardValue.FOUR;
                    break;
                case 4:
                    tempVal = CardValue.FIVE;
                    break;
                case 5:
                    tempVal = CardValue.SIX;
                    break;
                case 6:
                    tempVal = CardValue.SEVEN;
                    break;
                case 7:
                    tempVal = CardValue.EIGHT;
                    break;
                case 8:
                    tempVal = CardValue.NINE;
                    break;
                case 9:
                    tempVal = CardValue.TEN;
                    break;
                case 10:
                    tempVal = CardValue.JACK;
                    break;
                case 11:
                    tempVal = CardValue.QUEEN;
                    break;
                case 12:
                    tempVal = CardValue.KING;
                    break;
                default:
                    break;
            }
            return tempVal;
        }
        /// <summary>
        /// Index into the per-suit sprite arrays, in rank order from ACE 0 to KING 12. A value not
        /// listed maps to 0.
        /// </summary>
        int GetCurrentCardValue(CardValue cValue)
        {
            int tempVal = 0;
            switch (cValue)
            {
                case CardValue.ACE:
                    tempVal = 0;
                    break;
                case CardValue.TWO:
                    tempVal = 1;
                    break;
                case CardValue.THREE:
                    tempVal = 2;
                    break;
                case CardValue.FOUR:
                    tempVal = 3;
                    break;
                case CardValue.FIVE:
                    tempVal = 4;
                    break;
                case CardValue.SIX:
                    tempVal = 5;
                    break;
                case CardValue.SEVEN:
                    tempVal = 6;
                    break;
                case CardValue.EIGHT:
                    tempVal = 7;
                    break;
                case CardValue.NINE:
                    tempVal = 8;
                    break;
                case CardValue.TEN:
                    tempVal = 9;
                    break;
                case CardValue.JACK:
                    tempVal = 10;
                    break;
                case CardValue.QUEEN:
                    tempVal = 11;
                    break;
                case CardValue.KING:
                    tempVal = 12;
                    break;
                default:
                    break;
            }
            return tempVal;
        }
        /// <summary>
        /// Uses the same order as GetCardSuiteObj, so the two mappings convert back and forth.
        /// </summary>
        int GetCurrentCardSuite(CardSuite cSuite)
        {
            int tempVal = 0;
            switch (cSuite)
            {
                case CardSuite.Heart:
                    tempVal = 0;
                    break;
                case CardSuite.Spade:
                    tempVal = 1;
                    break;
                case CardSuite.Diamond:
                    tempVal = 2;
                    break;
                case CardSuite.Club:
                    tempVal = 3;
                    break;
                default:
                    break;
            }
            return tempVal;
        }
    }
}
