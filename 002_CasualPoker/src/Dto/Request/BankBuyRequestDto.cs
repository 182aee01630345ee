/*
 * Builds bank purchase requests through static factories; the constructor is private. The command
 * is chosen from the card's category, or is BankBuyPromo for promos. Real-money purchases carry
 * the purchase data and hash, while soft purchases carry neither.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers.Bank;
using CasualPoker.Model;
using CasualPoker.Model.Bank;
using static CasualPoker.Model.CommandType;
using UnityEngine;

namespace CasualPoker.Dto.Request
{
    public class BankBuyRequestDto : BaseRequestDto
    {
        public readonly string name;
        public readonly Dictionary<string, object> info;
        public readonly string hash;

        /// <summary>
        /// hash defaults to null. Only the real-money and promo paths pass one in.
        /// </summary>
        private BankBuyRequestDto(string bankCardId, Dictionary<string, object> info, EServerCommand command, string hash = null)
            : base(command)
        {
            name = bankCardId;
            this.info = info;
            this.hash = hash;
        }

        /// <summary>
        /// Throws from GetCmdFromCategory when the card's category is neither a money nor a capsule
        /// category.
        /// </summary>
        public static BankBuyRequestDto BuyNotRealMoneyCard(BankCard card)
        {
            EServerCommand forCat = GetCmdFromCategory(card.category);
            return new BankBuyRequestDto(card.name, null, forCat);
        }

        /// <summary>
        /// Resolution order is catalogue card, then promo, then fallback. The purchase data is
        /// copied into a new Dictionary first, so a null purchaseData throws here before any
        /// lookup.
        /// </summary>
        public static BankBuyRequestDto BuyForReal(IBankController bc, string cardId, IDictionary<string, object> purchaseData, string purchaseHash)
        {
            var dict = new Dictionary<string, object>(purchaseData);
            var card = bc.GetCardById(cardId);
            if (card != null)
            {
                return BuyRealMoneyCard(card, dict, purchaseHash);
            }

            // A promo is sent under its linked bank card name, not under the cardId passed in.
            var promo = BankControllerHelper.GetPromo(bc.bankPromos, cardId);
            if (promo != null)
            {
                return BuyPromo(promo, dict, purchaseHash);
            }

            Debug.LogError("[BankBuyRequestDto] unknown card id: " + cardId);
            // An id that matches neither a card nor a promo is still sent, as BankBuyPromo with
            // the raw id and data but without the hash.
            return new BankBuyRequestDto(cardId, dict, EServerCommand.BankBuyPromo);
        }

        private static BankBuyRequestDto BuyRealMoneyCard(BankCard card, Dictionary<string, object> purchaseData, string purchaseHash)
        {
            EServerCommand forCat = GetCmdFromCategory(card.category);
            return new BankBuyRequestDto(card.name, purchaseData, forCat, purchaseHash);
        }

        private static BankBuyRequestDto BuyPromo(BankPromo promo, Dictionary<string, object> purchaseData, string purchaseHash)
        {
            EServerCommand cmd = EServerCommand.BankBuyPromo;
            return new BankBuyRequestDto(promo.bankCard, purchaseData, cmd, purchaseHash);
        }

        /// <summary>
        /// offerDaily and moneySoft map to BankBuyMoney. The three capsule categories map to
        /// BankBuyCapsule. Any other category throws.
        /// </summary>
        private static EServerCommand GetCmdFromCategory(EBankCategory cat)
        {
            switch (cat)
            {
                case EBankCategory.offerDaily:
                case EBankCategory.moneySoft:
                    return EServerCommand.BankBuyMoney;

                case EBankCategory.capsulesUsual:
                case EBankCategory.capsulesHard:
                case EBankCategory.capsulesGacha:
                    return EServerCommand.BankBuyCapsule;
            }
            throw new Exception("[BankBuyRequestDto] unknown category: " + cat);
        }
    }
}
