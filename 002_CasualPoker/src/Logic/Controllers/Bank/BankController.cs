/*
 * Keeps the bank card catalogue received from the server, indexes its cards by name, and offers
 * searches over promotions. The constructor registers the card response handler and creates the
 * promotions object on the same dispatcher. RequestCardsAndPromos sends the card request and asks
 * that object to fetch promotions. When the card response arrives, the handler replaces the
 * catalogue, rebuilds the name index and raises OnCardsUpdated. The static helpers scan a
 * promotion array front to back and return the first match, all matches, or null.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Dto;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Response;
using CasualPoker.Model;
using CasualPoker.Model.Bank;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Bank
{
    public static class BankControllerHelper
    {
        /// <summary>
        /// Shared zero-length array returned when no promotions are loaded, so callers can iterate
        /// without a null check.
        /// </summary>
        private static readonly BankPromo[] EMPTY_ARR = new BankPromo[0];

        /// <summary>
        /// Linear scan that returns the first promotion whose bankCard equals cardId, or null when
        /// none matches.
        /// </summary>
        public static BankPromo GetPromo(this IBankPromos bp, string cardId)
        {
            BankPromo[] promos = bp.allPromos;
            int count = promos.Length;
            for (int i = 0; i < count; i++)
            {
                BankPromo promo = promos[i];
                if (promo.bankCard == cardId)
                {
                    return promo;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every promotion of the given type in array order; the list is always created,
        /// so it comes back empty when nothing matches or no promotions are loaded.
        /// </summary>
        public static List<BankPromo> GetPromosOfType(this IBankPromos bp, EPromo type)
        {
            List<BankPromo> listForPromotion = new List<BankPromo>();
            BankPromo[] promos = bp.GetSaveAllPromos();
            int count = promos.Length;
            for (int i = 0; i < count; i++)
            {
                BankPromo promo = promos[i];
                if (promo.type == type)
                {
                    listForPromotion.Add(promo);
                }
            }

            return listForPromotion;
        }

        /// <summary>
        /// Same scan as GetPromosOfType but stops at the first match, so with duplicates only the
        /// earliest-listed promotion is returned.
        /// </summary>
        public static BankPromo GetPromoOfType(this IBankPromos bp, EPromo type)
        {
            BankPromo[] promos = bp.GetSaveAllPromos();
            int count = promos.Length;
            for (int i = 0; i < count; i++)
            {
                BankPromo promo = promos[i];
                if (promo.type == type)
                {
                    return promo;
                }
            }

            return null;
        }


        public static BankPromo[] GetSaveAllPromos(this IBankPromos bp)
        {
            if (bp.allPromos == null)
            {
                return EMPTY_ARR;
            }

            return bp.allPromos;
        }
    }

    public class BankController : IBankController
    {
        private readonly ICommandDispatcher _dispatcher;
        private readonly Dictionary<string, BankCard> _cardsById;
        private readonly BankPromos _promos;
        /// <summary>
        /// Null until the first card response is handled.
        /// </summary>
        private BankCategory[] _allCards;

        public BankController(ICommandDispatcher cd)
        {
            _dispatcher = cd;
            _dispatcher.commandRegistrator.RegisterCommandHandler(
                CommandType.EClientCommand.AllBankCards, 
                HandleBankCards
                );
            _cardsById = new Dictionary<string, BankCard>();
            _promos = new BankPromos(cd);
        }

        public IBankPromos bankPromos
        {
            get { return _promos; }
        }

        public BankCategory[] allCards
        {
            get { return _allCards; }
        }

        public event Action OnCardsUpdated;

        public void Dispose()
        {
            _promos.Dispose();
        }

        /// <summary>
        /// TryGetValue leaves card null when the id is absent, so unknown ids return null instead
        /// of throwing.
        /// </summary>
        public BankCard GetCardById(string id)
        {
            BankCard card;
            _cardsById.TryGetValue(id, out card);
            return card;
        }

        public void RequestCardsAndPromos()
        {
            _dispatcher.SendCommand(new BaseRequestDto(CommandType.EServerCommand.GetBankCards));
            _promos.RequestPromos();
        }

        /// <summary>
        /// Runs when the server answers the GetBankCards request; the index is rebuilt before
        /// listeners are notified so GetCardById already reflects the new catalogue.
        /// </summary>
        private void HandleBankCards(ResponseDto restDto)
        {
            BankCardsResponseDto response = restDto as BankCardsResponseDto;
            _allCards = response.categories;
            BuildCardsById();
            OnCardsUpdated.Fire();
        }

        private void BuildCardsById()
        {
            // Clearing first drops cards from the previous response; Dictionary.Add throws if two
            // cards in the catalogue share a name.
            _cardsById.Clear();
            int catCount = _allCards.Length;
            for (int i = 0; i < catCount; i++)
            {
                BankCategory category = _allCards[i];
                int cardCount = category.cards.Length;
                for (int j = 0; j < cardCount; j++)
                {
                    BankCard card = category.cards[j];
                    _cardsById.Add(card.name, card);
                }
            }
        }
    }
}
