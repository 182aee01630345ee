/*
 * Displays one poker chip. SetValue turns the chip back on and picks its sprite by denomination,
 * and Hide switches the sprite object off. CoinsColumn drives a list of these, giving each slot a
 * value or hiding it.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;


namespace CasualPoker.View.SceneViews.Battle.Money
{
    public class CoinView : MonoBehaviour
    {
        /// <summary>
        /// None has no sprite, so passing it to SetValue ends in the error branch.
        /// </summary>
        public enum EValue
        {
            None,
            Fifty,
            Hundred,
            FiveHundred,
            Thousand,
        }

        private const string FIFTY_SPRITE_NAME = "chips_0";
        private const string HUNDRED_SPRITE_NAME = "chips_1";
        private const string FIVE_HUNDRED_SPRITE_NAME = "chips_2";
        private const string THOUSAND_SPRITE_NAME = "chips_4";

        [SerializeField]
        protected UISprite coin;
        

        /// <summary>
        /// The sprite is activated before its image is chosen, so a slot hidden earlier reappears.
        /// An unmatched value logs an error and keeps the previous sprite name.
        /// </summary>
        public void SetValue(EValue value)
        {
            coin.gameObject.SetActive(true);
            switch (value)
            {
                case EValue.Fifty:
                    coin.spriteName = FIFTY_SPRITE_NAME;
                    break;
                case EValue.Hundred:
                    coin.spriteName = HUNDRED_SPRITE_NAME;
                    break;
                case EValue.FiveHundred:
                    coin.spriteName = FIVE_HUNDRED_SPRITE_NAME;
                    break;
                case EValue.Thousand:
                    coin.spriteName = THOUSAND_SPRITE_NAME;
                    break;
                default:
                    NorleTia.Log.Error("Wrong chips value");
                    break;
            }
        }

        public void Hide()
        {
            coin.gameObject.SetActive(false);
        }
    }
}
