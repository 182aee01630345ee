/*
 * Builds the client's global settings from the "settings" object of the reply. ParseSettings fills
 * one SettingsData from several sub-parsers. The clan and tutorial-ability parsers catch and log
 * any exception, so one bad section does not stop the rest. The name-change limits and the day
 * timer are read without such protection.
 */
using System;
using TinyJSON;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Clans;
using System.Collections.Generic;
using CasualPoker.Dto.Response.Utils;

namespace CasualPoker.Dto.Response.Main {
    public class SettingsResponseDto : ResponseDto {
        public readonly SettingsData settings;

        public SettingsResponseDto(Variant data) : base(CommandType.EClientCommand.AllSettings) {
            settings = ParseSettings(data["settings"] as ProxyObject);
        }

        private static SettingsData ParseSettings(ProxyObject data) {
            var result = new SettingsData();
            result.tutorialAbilityInfos = ParseTutorAbilityInfo(data);
            result.supportUrl = data.GetValueSave<string>("supportUrl");
            result.nameChangeSettings = ParseNameChangeSettings(data);
            result.clanSettings = ParseClanSettings(data);
            // The server sends seconds remaining, and adding them to the local clock turns that
            // into an absolute time; for example, 3600 gives one hour after the moment of parsing.
            result.dayNextTime = DateTime.Now.AddSeconds(data["dayNextRemain"].AsInt());
            result.countGamesOfferOtherHero = data.GetValueSave<int>("countGamesOfferOtherHero");
            return result;
        }

        /// <summary>
        /// Any failure in the price, roles, permissions or chest levels is logged, and the method
        /// then returns null, so settings.clanSettings can be null.
        /// </summary>
        private static ClanSettings ParseClanSettings(ProxyObject json) {
            ClanSettings settings = null;
            try {
                MoneyData creationPrice = (json["priceForClan"] as ProxyObject).ParseMoney();
                int clanMembersLimit = json.GetValueSave<int>("clanMembersLimit");

                var clanRoles = new Dictionary<ClanRole, ClanPermission[]>();
                var jRoleInClans = json["roleInClan"] as ProxyObject;
                foreach (var roleKV in jRoleInClans) {
                    // Roles and permissions arrive as description strings and are mapped back to
                    // enum values through GetValueFromDescription.
                    var role = roleKV.Key.GetValueFromDescription<ClanRole>();
                    var permissions = roleKV.Value as ProxyArray;
                    var permissionsArray = new ClanPermission[permissions.Count];
                    for (int i = 0; i < permissionsArray.Length; i++) {
                        permissionsArray[i] = ((string)permissions[i]).GetValueFromDescription<ClanPermission>();
                    }
                    clanRoles.Add(role, permissionsArray);
                }

                // Chest levels are deserialized straight into the nested ClanChestLevel array by
                // TinyJSON's Make.
                var chestLevels = json["clanChestLevels"].Make<ClanSettings.ClanChestLevel[]>();

                settings = new ClanSettings(creationPrice, clanMembersLimit, clanRoles, chestLevels);
            }
            catch (Exception e) {
                UnityEngine.Debug.LogException(e);
            }
            return settings;
        }

        /// <summary>
        /// Maps each hero-id key under tutorial.abilities to its "from" and "to" values. If an
        /// error occurs after the array is allocated, such as int.Parse failing on a non-numeric
        /// key, the partly filled array is returned; if it occurs before, null is returned.
        /// </summary>
        private static SettingsData.TutorialAbilityInfo[] ParseTutorAbilityInfo(ProxyObject data) {
            SettingsData.TutorialAbilityInfo[] abilitiesInfo = null;
            try {
                var heroes = data["tutorial"]["abilities"] as ProxyObject;
                abilitiesInfo = new SettingsData.TutorialAbilityInfo[heroes.Count];
                int i = 0;
                foreach (var hero in heroes) {
                    abilitiesInfo[i].heroId = int.Parse(hero.Key);
                    abilitiesInfo[i].fromAbility = hero.Value["from"];
                    abilitiesInfo[i].toAbility = hero.Value["to"];
                    i++;
                }
            }
            catch (Exception e) {
                UnityEngine.Debug.LogException(e);
            }
            return abilitiesInfo;
        }

        /// <summary>
        /// Both limits are read without a try block, unlike the clan and tutorial parsers.
        /// </summary>
        private static SettingsData.NameChangeSettings ParseNameChangeSettings(ProxyObject data) {
            return new SettingsData.NameChangeSettings(){
                battleCountChangeName = data["countGamesNameChange"].AsInt(),
                changesMax = data["countNameChangesMax"].AsInt()
            };
        }
    }
}
