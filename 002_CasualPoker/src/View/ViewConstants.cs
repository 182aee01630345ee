/*
 * Maps game model values to UI resources: sprite names, localized labels, colors, and hero bundle
 * and object names. Unlisted values are handled in different ways. The language, ability-text
 * color and reward icon lookups fall back silently, and capsule views fall back after logging. The
 * suit, apply type, rarity name, card color, role color, back sprite and capsule reward text
 * lookups throw. Hero-based names all go through one id-to-tag table, which logs and falls back on
 * an unknown id.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Clans;
using CasualPoker.View.SceneViews.MainMenu.RewardSequences;
using UnityEngine;

namespace CasualPoker.View
{
    public static class ViewConstants
    {
        /// <summary>
        /// Unlisted languages, including null, get the English icon, the same as "en".
        /// </summary>
        public static string GetLanguageSpriteName(string language)
        {
            switch (language)
            {
                case "en":
                    return "icon_language_en";
                case "ru":
                    return "icon_language_ru";
            }
            return "icon_language_en";
        }
        
        /// <summary>
        /// Appends "2" to the base suit sprite name, e.g. Hearts gives "big_suit_h2"; an invalid
        /// suit throws from GetSuitSpriteName.
        /// </summary>
        public static string GetSuitSpriteName2(Card.ESuit suit)
        {
            string name = GetSuitSpriteName(suit);
            return name+"2";
        }
        
        /// <summary>
        /// Any value outside the four suits, such as an out-of-range cast, throws.
        /// </summary>
        public static string GetSuitSpriteName(Card.ESuit suit)
        {
            switch (suit)
            {
                case Card.ESuit.Clubs:
                    return "big_suit_c";
                case Card.ESuit.Diamonds:
                    return "big_suit_d";
                case Card.ESuit.Hearts:
                    return "big_suit_h";
                case Card.ESuit.Spades:
                    return "big_suit_s";
            }
            throw new Exception("Not valid suit:" + suit);
        }
        
        /// <summary>
        /// Returns localized text; any apply type other than the two listed throws.
        /// </summary>
        public static string GetApplicationTypeName(AbilityData.EApplyType type)
        {
            switch (type)
            {
                case AbilityData.EApplyType.BeforeDeal:
                    return Locale.GetText("ET_BEFORE_DEAL");
                case AbilityData.EApplyType.BeforeAction:
                    return Locale.GetText("ET_BEFORE_ACTION");
            }
            throw new Exception("[ViewConstants] unknown apply type");
        }

        /// <summary>
        /// Localizes the five rarities; Undefined or any other value throws.
        /// </summary>
        public static string GetRarityName(ERarity rarity)
        {
            switch (rarity)
            {
                case ERarity.Normal:
                    return Locale.GetText("ET_NORMAL");
                case ERarity.Uncommon:
                    return Locale.GetText("ET_UNCOMMON");
                case ERarity.Rare:
                    return Locale.GetText("ET_RARE");
                case ERarity.Epic:
                    return Locale.GetText("ET_EPIC");
                case ERarity.Legendary:
                    return Locale.GetText("ET_LEGENDARY");
            }
            throw new Exception("[ViewConstants] unknown rarity type");
        }
        
        /// <summary>
        /// Normal and any unlisted rarity get white text; the other four get fixed opaque colors.
        /// </summary>
        public static Color GetAbilityTextColor(ERarity rarity)
        {
            switch (rarity)
            {
                case ERarity.Uncommon:
                    return new Color32(120, 188, 69, 255);
                case ERarity.Rare:
                    return new Color32(0, 143, 211, 255);
                case ERarity.Epic:
                    return new Color32(223, 0, 143, 255);
                case ERarity.Legendary:
                    return new Color32(255, 216, 0, 255);
            }
            return Color.white;
        }
        
        /// <summary>
        /// Builds colored label markup from a template. The color comes from the matching ability
        /// rarity, and the name from that rarity's localized text. Example: Rare gives "[008FD3FF]"
        /// plus the ET_RARE text plus "[-]". RarePlus gives the same followed by "+", and Normal
        /// returns only the localized name.
        /// </summary>
        public static string GetColoredTextForCapsuleReward(CapsuleType.EProbabilityRarity rarity)
        {
            const string format = "[%Color%]%Name%[-]";
            string text = format;
            ERarity abilityRarity;
            string key;
            switch (rarity)
            {
                case CapsuleType.EProbabilityRarity.Normal:
                    abilityRarity = ERarity.Normal;
                    // Normal uses a template without the color tag, so its name is shown
                    // uncolored.
                    text = "%Name%";
                    key = "ET_NORMAL";
                    break;
                case CapsuleType.EProbabilityRarity.Uncommon:
                    abilityRarity = ERarity.Uncommon;
                    key = "ET_UNCOMMON";
                    break;
                case CapsuleType.EProbabilityRarity.Rare:
                    abilityRarity = ERarity.Rare;
                    key = "ET_RARE";
                    break;
                case CapsuleType.EProbabilityRarity.RarePlus:
                    // Plus variants reuse the base rarity's color and name and add "+" after the
                    // closing tag, outside the colored span.
                    text = format + '+';
                    abilityRarity = ERarity.Rare;
                    key = "ET_RARE";
                    break;
                case CapsuleType.EProbabilityRarity.Epic:
                    abilityRarity = ERarity.Epic;
                    key = "ET_EPIC";
                    break;
                case CapsuleType.EProbabilityRarity.EpicPlus:
                    text = format + '+';
                    abilityRarity = ERarity.Epic;
                    key = "ET_EPIC";
                    break;
                case CapsuleType.EProbabilityRarity.Legendary:
                    abilityRarity = ERarity.Legendary;
                    key = "ET_LEGENDARY";
                    break;
                default:
                    throw new Exception("[ViewConstants] unknown rarity type");
            }

            // Uses the ability text colors, so capsule reward text matches ability text; the RGBA
            // hex includes alpha, e.g. Rare becomes 008FD3FF.
            Color color = GetAbilityTextColor(abilityRarity);
            string colorCode = UnityEngine.ColorUtility.ToHtmlStringRGBA(color);

            string result = text.Replace("%Color%", colorCode);
            result = result.Replace("%Name%", Locale.GetText(key));
            return result;
        }

        /// <summary>
        /// Maps clan roles onto rarities to reuse the card background colors: Member to Normal,
        /// Elder to Rare, Coleader to Epic and Leader to Legendary. Any other role stays Undefined,
        /// which makes GetCardBgColor throw.
        /// </summary>
        public static Color GetRoleBgColor(ClanRole role)
        {
            ERarity rarity = ERarity.Undefined;
            switch (role)
            {
                case ClanRole.Member:
                    rarity = ERarity.Normal;
                    break;
                case ClanRole.Elder:
                    rarity = ERarity.Rare;
                    break;
                case ClanRole.Coleader:
                    rarity = ERarity.Epic;
                    break;
                case ClanRole.Leader:
                    rarity = ERarity.Legendary;
                    break;
            }
            return GetCardBgColor(rarity);
        }
        
        /// <summary>
        /// Legendary uses Unity's preset yellow instead of a Color32; Undefined or any unlisted
        /// rarity throws.
        /// </summary>
        public static Color GetCardBgColor(ERarity rarity)
        {
            switch (rarity)
            {
                case ERarity.Normal:
                    return new Color32(255, 218, 191, 255);
                case ERarity.Uncommon:
                    return new Color32(77, 255, 174, 255);
                case ERarity.Rare:
                    return new Color32(0, 140, 255, 255);
                case ERarity.Epic:
                    return new Color32(245, 0, 210, 255);
                case ERarity.Legendary:
                    return Color.yellow;
            }
            throw new Exception("[ViewConstants] unknown rarity type");
        }
        
        /// <summary>
        /// Unlike the other rarity lookups, Undefined is valid here and maps to the random back
        /// sprite.
        /// </summary>
        public static string GetAbilityBackSpriteName(ERarity rarity)
        {
            switch (rarity)
            {
                case ERarity.Undefined:
                    return "back_random";
                case ERarity.Normal:
                    return "back_regular";
                case ERarity.Uncommon:
                    return "back_uncommon";
                case ERarity.Rare:
                    return "back_rare";
                case ERarity.Epic:
                    return "back_epic";
                case ERarity.Legendary:
                    return "back_legendary";
            }
            throw new Exception("[ViewConstants] unknown rarity type");
        }

        /// <summary>
        /// Only the clan and tutorial categories are mapped; anything else logs an error and
        /// returns "capsule08", the same as clan.
        /// </summary>
        public static string GetCpausleViewByCategory(CapsuleType.ECategory cat)
        {
            switch (cat)
            {
                case CapsuleType.ECategory.clan:
                    return "capsule08";
                case CapsuleType.ECategory.tutorial:
                    return "capsule02";
            }
            Debug.LogErrorFormat("[ViewConstants] unknown capsule category: {0}",cat);
            return "capsule08";
        }
        
        /// <summary>
        /// Matches the capsule type string exactly, so case matters. An unlisted type falls back to
        /// its category, e.g. an unknown type in the tutorial category gives "capsule02".
        /// </summary>
        public static string GetCapsuleViewName(CapsuleType ct)
        {
            switch (ct.type)
            {
                case "buy_1":
                case "battle_1":
                    return "capsule02";

                case "buy_3":
                case "battle_3":
                case "update_1":
                case "hard_orb1":
                case "road_2":
                case "league_2":
                    return "capsule05";

                case "buy_4":
                case "battle_4":
                case "hard_orb2":
                    return "capsule06";

                case "buy_5":
                case "battle_5":
                case "hard_orb3":
                    return "capsule07";

                case "buy_2":
                case "daily_1":
                case "road_1":
                case "league_1":
                    return "capsule08";
                
                default:
                    return GetCpausleViewByCategory(ct.category);
            }
        }
        
        /// <summary>
        /// Only capsule1 and capsule2 are listed; any other item type gets "capsule08", the same as
        /// capsule1.
        /// </summary>
        public static string GetRewardSequenceCapsuleIcon(NextExpItem.EType type)
        {
            switch (type)
            {
                case NextExpItem.EType.capsule1: return "capsule08";
                case NextExpItem.EType.capsule2: return "capsule05";
            }
            return "capsule08";
        }

        /// <summary>
        /// This hero id's tag is the fallback when a hero id is missing from the table.
        /// </summary>
        private const int ANIKA_ID = 2;
        
        /// <summary>
        /// Hero ids 1 to 4 map to the graphic tag inserted into every hero-based sprite, bundle and
        /// object name below.
        /// </summary>
        private static readonly Dictionary<int, string> HERO_ID_TO_GRAPHIC = new Dictionary<int, string>()
        {
            {1, "wealth"},
            {ANIKA_ID, "anika"},
            {3, "speedy"},
            {4, "strength"},
        };
        
        /// <summary>
        /// Hero 3 gives "chips_speedy"; an unknown id logs and gives "chips_anika".
        /// </summary>
        public static string GetChipsNameForHero(int heroId)
        {
            string graphicTag = GetHeroGraphicTag(heroId);
            return string.Format("chips_{0}", graphicTag);
        }
        
        public static string GetMenuAvatarNameForHero(int heroId)
        {
            string graphicTag = GetHeroGraphicTag(heroId);
            return string.Format("icon_hero_{0}", graphicTag);
        }
        
        /// <summary>
        /// Battle avatars and menu icons share the tag, e.g. hero 4 gives "avatar_strength" here
        /// and "icon_hero_strength" from the menu method.
        /// </summary>
        public static string GetBattleAvatarNameForHero(int heroId)
        {
            string graphicTag = GetHeroGraphicTag(heroId);
            return string.Format("avatar_{0}", graphicTag);
        }

        public static string GetObjectNameInImageBundle(int heroId)
        {
            var graphicTag = GetHeroGraphicTag(heroId);
            return string.Format("{0}_image", graphicTag);
        }

        /// <summary>
        /// The bundle path puts the object name under "heroes/", e.g. hero 1 gives bundle
        /// "heroes/wealth_image" and object name "wealth_image".
        /// </summary>
        public static string GetImageBundleNameForHero(int heroId)
        {
            var graphicTag = GetHeroGraphicTag(heroId);
            return string.Format("heroes/{0}_image", graphicTag);
        }
        
        public static string GetHeroSelectionIcon(int heroId)
        {
            string graphicTag = GetHeroGraphicTag(heroId);
            return string.Format("lobby_hero_selection_icon_{0}", graphicTag);
        }

        #region back compatibility
        /// <summary>
        /// Both methods return exactly the image-bundle names, so battle and image lookups for a
        /// hero always agree.
        /// </summary>
        public static string GetBattleBundleNameForHero(int heroId)
        {
            return GetImageBundleNameForHero(heroId);
        }

        public static string GetObjectNameInBattleBundle(int heroId)
        {
            return GetObjectNameInImageBundle(heroId);
        }
        
        #endregion
        
        /// <summary>
        /// An unknown id logs an error and uses the ANIKA_ID tag instead of throwing, so every
        /// hero-name method still returns a name; e.g. id 7 gives tag "anika".
        /// </summary>
        private static string GetHeroGraphicTag(int heroId)
        {
            string graphicTag;
            if (!HERO_ID_TO_GRAPHIC.TryGetValue(heroId, out graphicTag))
            {
                Debug.LogError("[ViewConstants] can't find graphic tag for hero id: " + heroId);
                graphicTag = HERO_ID_TO_GRAPHIC[ANIKA_ID];
            }
            return graphicTag;
        }
    }
}
