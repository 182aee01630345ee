/*
 * Shows one side of a clan battle: a hero selection button for the player's hero, plus either a
 * waiting state or a win/lose marker. Init must run once before ShowPlayer, because ShowPlayer
 * uses the button that Init creates.
 */
using CasualPoker.Model.Clans.Events;
using CasualPoker.View.Pvp;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class CSBattleHero : MonoBehaviour
    {
        [SerializeField] protected HeroSelectionButton _buttonPrefab;
        [SerializeField] protected Transform _buttonParent;

        [SerializeField] protected GameObject _waitPart;
        [SerializeField] protected GameObject _winLosePart;
        [SerializeField] protected GameObject _winPart;
        [SerializeField] protected GameObject _losePart;

        private HeroSelectionButton _button;
        
        public void Init()
        {
            _button = GameObjectUtils.AddChildSimple(_buttonParent, _buttonPrefab, true, _buttonPrefab.gameObject.layer != gameObject.layer);
        }

        public void ShowPlayer(ClanEvent.Player p)
        {
            // A player without a battle result is still waiting, so the hero button is shown
            // selected and the win/lose parts stay hidden.
            bool isWaitState = p.battleResult == null;
            
            _button.SetDataSimple(p.hero.id);
            
            _waitPart.SetActive(isWaitState);
            _winLosePart.SetActive(!isWaitState);

            if (isWaitState)
            {
                _button.Select();
            }
            else
            {
                _winPart.SetActive(p.battleResult.winner);
                _losePart.SetActive(!p.battleResult.winner);
            }
        }
    }
}
