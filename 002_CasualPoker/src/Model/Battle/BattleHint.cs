/*
 * Battle hint: a message tied to an ability id or to highlight places, with conversion of the
 * places to and from TinyJSON arrays of enum names.
 */
using CasualPoker.Dto.Response.Utils;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Model.Battle {
  public class BattleHint {
    public string abilityId;
    public string message;
    public EHighlightPlace[] highlightPlaces;

    public BattleHint() {}

    /// <summary>
    /// Needs a non-empty message plus a target: a non-empty ability id is checked first, then a
    /// non-empty place list.
    /// </summary>
    public bool isValid {
      get {
        if (string.IsNullOrEmpty(message)) {
          return false;
        }
        if (! string.IsNullOrEmpty(abilityId)) {
          return true;
        }

        if (highlightPlaces != null && highlightPlaces.Length > 0) {
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Always returns an array, which is empty when there are no places.
    /// </summary>
    public ProxyArray ConvertPlacesToJson() {
      var arr = new ProxyArray();
      if (highlightPlaces != null && highlightPlaces.Length > 0) {

        foreach (var place in highlightPlaces) {
          arr.Add(new ProxyString(place.ToString()));
        }
      }

      return arr;
    }
    
    /// <summary>
    /// Returns null rather than an empty array for missing or empty input. Entries that parse as
    /// undefined are logged as unknown but still stored, so indexes match the input.
    /// </summary>
    public static EHighlightPlace[] ParsePlaces(ProxyArray jsonArr) {
      if (jsonArr == null || jsonArr.Count == 0) {
        return null;
      }

      var arr = new EHighlightPlace[jsonArr.Count];
      for (var i = 0; i < jsonArr.Count; i++) {
        var place = jsonArr[i].AsEnum<EHighlightPlace>();
        if (place == EHighlightPlace.undefined) {
          Debug.LogErrorFormat("[GameHintResponseDto] unknown highlight place: {0}", jsonArr[i]);
        }
        
        arr[i] = place;
      }

      return arr;
    }

    public enum EHighlightPlace {
      undefined,
      allAbilities,
      beforeDeal,
      heroAbility
    }
  }
}
