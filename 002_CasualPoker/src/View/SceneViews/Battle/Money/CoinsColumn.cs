/*
 * Shows one stack of chip slots and tints a glow to match the first chip's denomination. ShowCoins
 * fills the slots and then fires an animator trigger named after the chip count.
 * ShowCoinsWithoutAnimation only fills the slots, and Hide fires the stack's hide trigger.
 * CoinsContainer creates these columns and hands each one a slice of its chip list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

namespace CasualPoker.View.SceneViews.Battle.Money
{
    public class CoinsColumn : MonoBehaviour
    {
        /// <summary>
        /// Format pattern filled with the chip count, so a column of three chips fires
        /// ChipsStack3Show.
        /// </summary>
        private const string STACK_SHOW_TRIGGER = "ChipsStack{0}Show";
        private const string STACK_HIDE_TRIGGER = "ChipsStackHide";

        [SerializeField] protected Animator animator;
        [SerializeField] protected Color fiftyGlowLight;
        [SerializeField] protected Color hundredGlowLight;
        [SerializeField] protected Color fiveHundredGlowLight;
        [SerializeField] protected Color thousandGlowLight;
        [SerializeField] protected UISprite glowLight;
        [SerializeField] protected List<CoinView> coins;


        public void ShowCoins(List<CoinView.EValue> coinValues)
        {
            ShowCoinsWithoutAnimation(coinValues);
            animator.SetTrigger(string.Format(STACK_SHOW_TRIGGER, coinValues.Count));
        }

        /// <summary>
        /// coinValues must hold at least one entry because the glow reads index 0. Slots past the
        /// end of the list are hidden, and entries past the slot count are never shown.
        /// </summary>
        public void ShowCoinsWithoutAnimation(List<CoinView.EValue> coinValues)
        {
            SetGlowColor(coinValues[0]);

            for (int i = 0; i < coins.Count; i++)
            {
                if (i < coinValues.Count)
                {
                    coins[i].SetValue(coinValues[i]);
                }
                else
                {
                    coins[i].Hide();
                }
            }
        }

        public void Hide()
        {
            animator.SetTrigger(STACK_HIDE_TRIGGER);
        }

        /// <summary>
        /// An unrecognized value logs an error and leaves the glow color unchanged.
        /// </summary>
        private void SetGlowColor(CoinView.EValue chipsValue)
        {
            switch (chipsValue)
            {
                case CoinView.EValue.Fifty:
                    glowLight.color = fiftyGlowLight;
                    break;
                case CoinView.EValue.Hundred:
                    glowLight.color = hundredGlowLight;
                    break;
                case CoinView.EValue.FiveHundred:
                    glowLight.color = fiveHundredGlowLight;
                    break;
                case CoinView.EValue.Thousand:
                    glowLight.color = thousandGlowLight;
                    break;
                default:
                    NorleTia.Log.Error("Wrong chips value type");
                    break;
            }
        }
    }
}
