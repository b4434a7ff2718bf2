using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ABC1
{
    /// <summary>
    /// Deals a round: the house card first, then one card a second alternately to Andar and Bahar
    /// until the drawn card lands on its side. GameAB's Highlight shows the result 6.5 s after
    /// StartDealing, so the last card is down by 6 s.
    /// </summary>
    public class CardDealer : MonoBehaviour
    {
        public CardAB houseCard;
        /// <summary>
        /// Three slots a side: Andar takes the 1st, 3rd and 5th card dealt, Bahar the 2nd, 4th and 6th.
        /// </summary>
        public CardAB[] andarCards;
        public CardAB[] baharCards;

        GameAB gameS
        {
            get
            {
                return GetComponentInParent<GameAB>();
            }
        }

        /// <summary>
        /// Hides every card for the next round.
        /// </summary>
        public void ResetCards()
        {
            houseCard.ShowCard(false);
            foreach (CardAB card in andarCards)
            {
                card.ShowCard(false);
            }
            foreach (CardAB card in baharCards)
            {
                card.ShowCard(false);
            }
        }

        /// <summary>
        /// group 1 is Bahar, any other value Andar. suitIndex and cardIndex are the CardSuite and
        /// CardValue indexes of the drawn card (0 heart, 1 spade, 2 diamond, 3 club; 0 ace to 12
        /// king). The deal is the same whether or not the player won.
        /// </summary>
        public void StartDealing(int group, int suitIndex, int cardIndex, bool win)
        {
            StartCoroutine(Deal(group == 1, (CardSuite)suitIndex, (CardValue)cardIndex));
        }

        /// <summary>
        /// The house card has the drawn value in another suit and the fillers any other value,
        /// dealt from one deck (suit × 13 + value) so none shows twice. Andar is dealt first, so
        /// four fillers put the drawn card on Andar and five on Bahar.
        /// </summary>
        IEnumerator Deal(bool bahar, CardSuite suit, CardValue value)
        {
            List<int> deck = new List<int>();
            for (int c = 0; c < 52; c++)
            {
                if (c % 13 != (int)value)
                {
                    deck.Add(c);
                }
            }
            houseCard.UpdateWinCardValue(suit, value);
            houseCard.ShowCard(true);
            gameS.PlayMusic(GameUtils.Music.HOUSE_CARD);
            int fillers = bahar ? 5 : 4;
            for (int i = 0; i <= fillers; i++)
            {
                yield return new WaitForSeconds(1f);
                CardAB card = i % 2 == 0 ? andarCards[i / 2] : baharCards[i / 2];
                if (i < fillers)
                {
                    int c = deck[Random.Range(0, deck.Count)];
                    deck.Remove(c);
                    card.UpdateCardValue((CardSuite)(c / 13), (CardValue)(c % 13));
                }
                else
                {
                    card.UpdateCardValue(suit, value);
                }
                card.ShowCard(true);
                gameS.PlayMusic(i % 2 == 0 ? GameUtils.Music.ANDAR : GameUtils.Music.BAHAR);
            }
        }
    }
}
