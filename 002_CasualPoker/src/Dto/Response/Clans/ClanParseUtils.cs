/*
 * Turns TinyJSON clan payloads into clan model objects: the player's own clan summary, full clan
 * records with options, members and chest, and bare member lists. ParseInfos runs each array
 * element through ParseInfo. ParseInfo fills the scalar fields, then hands the "users" array to
 * ParseUsersFromObj and ParseUsers, and the "chest" object to TryParseChestInfo. The two array
 * parsers catch any exception and log its message. On failure ParseInfos falls back to the shared
 * EMPTY_ARR, while ParseUsers falls back to null.
 */
using System;
using NorleTia;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Clans;
using TinyJSON;

namespace CasualPoker.Dto.Response.Clans
{
  public static class ClanParseUtils
  {
    /// <summary>
    /// Zero-length result shared by every empty or failed ParseInfos call, so callers get an array
    /// they can loop over rather than null.
    /// </summary>
    private static readonly ClanInfo[] EMPTY_ARR = new ClanInfo[0];

    public static ClanPlayerInfo TryParseClanPlayerInfo(ProxyObject json)
    {
      // With no "clan" key the result is null, the same as a clan whose id is 0.
      if (json.TryGetValue("clan", out Variant clanJson))
      {
        int id = clanJson["id"];
        // An id of 0 counts as no clan, so the caller gets null instead of a mostly empty
        // ClanPlayerInfo.
        if (id == 0)
          return null;

        return new ClanPlayerInfo()
        {
          id = id,
          title = clanJson["title"],
          icon = clanJson["icon"],
          role = EnumUtils.GetValueFromDescription<ClanRole>((string)clanJson["role"]),
          tag = (clanJson as ProxyObject).GetValueSave<string>("tag")
        };
      }
      return null;
    }

    public static ClanInfo[] ParseInfos(ProxyArray json)
    {
      if (json == null || json.Count == 0)
        return EMPTY_ARR;

      ClanInfo[] clanInfoArr;
      // One bad element throws away the whole result: if the third of five entries throws, the
      // caller gets EMPTY_ARR, not two parsed clans.
      try
      {
        clanInfoArr = new ClanInfo[json.Count];
        for (int i = 0; i < json.Count; i++)
        {
          // An element that is not an object becomes null through the cast, and ParseInfo then
          // throws on its first lookup, which the catch below handles.
          clanInfoArr[i] = ParseInfo(json[i] as ProxyObject);
        }
      }
      catch (Exception exc)
      {
        Log.Error(exc.Message);
        clanInfoArr = EMPTY_ARR;
      }

      return clanInfoArr;
    }

    /// <summary>
    /// There is no catch here, so any parse exception goes back to the caller; ParseInfos catches
    /// it, ClanProfileResponseDto does not.
    /// </summary>
    public static ClanInfo ParseInfo(ProxyObject json)
    {
      ClanInfo info = new ClanInfo();
      info.options = new ClanOptions();

      info.id = json["id"];
      info.options.title = json["title"];
      info.options.description = json.GetValueSave<string>("description");
      info.options.icon = json["icon"];
      info.options.leagueMin = json["league_min"];
      info.options.type = json.GetValueSave<string>("type")
          .GetValueByLowerCaseString(ClanOptions.EType.undefined);
      info.country = json.GetValueSave<string>("country");
      info.tag = json.GetValueSave<string>("tag");
      info.cupsTotal = json.GetValueSave<int>("cups_total");
      info.membersLimit = json.GetValueSave<int>("members_limit");
      info.membersTotal = json.GetValueSave<int>("members_total");
      // users stays null when "users" is absent or not an array, and also when ParseUsers fails.
      info.users = ParseUsersFromObj(json);
      info.chestInfo = TryParseChestInfo(json);

      return info;
    }

    private static ClanChestInfo TryParseChestInfo(ProxyObject json)
    {
      // Without a "chest" key the clan has null chestInfo.
      if (json.TryGetValue("chest", out Variant chestJson))
      {
        ProxyObject objJson = chestJson as ProxyObject;
        return new ClanChestInfo
        {
          active = objJson["active"],
          end = new global::Utils.TimeMark(CommonParseUtils.AsInt(objJson["end"])),
          start = new global::Utils.TimeMark(CommonParseUtils.AsInt(objJson["start"])),
          level = objJson["level"],
          pointsTotal = objJson["pointsTotal"],
          pointsRequire = objJson["pointsRequire"],
        };
      }

      return null;
    }

    public static ClanPlayerData[] ParseUsers(ProxyArray usersArr)
    {
      ClanPlayerData[] userListArr;
      try
      {
        // usersArr is not null-checked, but this line is inside the try, so null input gets logged
        // and returns null.
        userListArr = new ClanPlayerData[usersArr.Count];
        for (int i = 0; i < usersArr.Count; i++)
        {
          userListArr[i] = ParseClanPlayer(usersArr[i] as ProxyObject);
        }
      }
      catch (Exception exc)
      {
        Log.Error(exc.Message);
        // Unlike ParseInfos, a failure here returns null rather than an empty array.
        userListArr = null;
      }

      return userListArr;
    }

    private static ClanPlayerData[] ParseUsersFromObj(ProxyObject json)
    {
      ClanPlayerData[] userList = null;
      // Only a real ProxyArray passes this pattern match; any other value leaves the member list
      // null.
      if (json.GetSave("users") is ProxyArray usersArr)
      {
        userList = ParseUsers(usersArr);
      }

      return userList;
    }

    /// <summary>
    /// The role is read through GetValueSave and mapped by its description, and pointsChest is read
    /// as an optional value, unlike the required id and name.
    /// </summary>
    private static ClanPlayerData ParseClanPlayer(ProxyObject json)
    {
      return new ClanPlayerData(json["id"].AsInt(),
        json["name"],
        EnumUtils.GetValueFromDescription<ClanRole>(json.GetValueSave<string>("role")),
        BasicParseUtils.TryParsePlayerStatus(json),
        json.GetOptionalValue<int>("pointsChest"));
    }
  }
}
