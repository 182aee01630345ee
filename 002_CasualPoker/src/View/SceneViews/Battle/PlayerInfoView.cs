/*
 * Fills a player's info panel. Init prepares the money and mana views and sets the hero text,
 * avatar and league icon. SetPlayersData or UpdateData then refresh the name, money and mana from
 * battle data. Init must come first, because it creates the counters the value views animate with.
 */
using System;
using NorleTia;
using NorleTia.Utils;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle;
using Utils.Ngui;
using ClanIcons = CasualPoker.View.Clans.ClanIcons;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CasualPoker.View.SceneViews.Battle
{
    public class PlayerInfoView : MonoBehaviour
    {
        public UILabel username;
        public PlayerValueView money;
        public PlayerValueView mana;
        public UISprite avatar;
        public UILabel heroName;
        public ClanIcons.PrefabIcon leagueIcon;

        public void ResetView()
        {
            money.ResetView();
            mana.ResetView();
        }

        public void Init(PlayerBattleData data, IGameDataController gameData)
        {
            money.Init();
            mana.Init();
            
            Hero h = gameData.GetHeroById(data.heroId);
            // The label receives the hero's passive description, not a name.
            heroName.text = h.passiveDesc;
            avatar.SetSprite(ViewConstants.GetBattleAvatarNameForHero(data.heroId));
            // The league icon is optional and is updated only when it is assigned and active
            // itself.
            if(leagueIcon != null && leagueIcon.gameObject.activeSelf)
            {
                leagueIcon.SetId(data.leagueId);
            }
        }

        public void SetPlayersData(PlayerBattleData data, bool showBets)
        {
            username.text = data.name;
            // When bets are shown separately, money is the cash alone. Otherwise the bet is added
            // back, so cash 800 with bet 200 shows 1000.
            money.SetValue(showBets? data.cash : data.cash + data.bet);
            mana.SetValue(data.mana);
        }    

        public void UpdateData(PlayerBattleData playerBattleData, bool showBets)
        {
            SetPlayersData(playerBattleData, showBets);
        }
    }
}
