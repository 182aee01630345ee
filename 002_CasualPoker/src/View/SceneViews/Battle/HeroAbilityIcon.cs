/*
 * Shows the passive ability text of a hero looked up by id in the game data controller, and
 * exposes the serialized menu hint holder.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Ability;
using CasualPoker.View.Common;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle
{
    public class HeroAbilityIcon : MonoBehaviour
    {

          [SerializeField]
        protected MenuHintHolder _menuHintHolder;

        [SerializeField]
        protected UILabel _heroAbilityDesc;
        

         
        /// <summary>
        /// Read-only access to the serialized hint holder for code outside this component.
        /// </summary>
        public MenuHintHolder menuHintHolder
        {
            get
            {
                return this._menuHintHolder;
            }
        }



        public void Init(IGameDataController dataController, int heroId)
        {
           
            Hero heroData = dataController.GetHeroById(heroId);
            _heroAbilityDesc.text = heroData.passiveDesc;

        }
    }
}
