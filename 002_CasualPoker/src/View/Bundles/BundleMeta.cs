/*
 * Parses and writes the JSON meta attached to an asset bundle: a category type and a map from
 * group names to id arrays. Parsing never throws. Errors are logged, and the meta is built from
 * whatever was read before the error, so missing parts fall back to Undefined and an empty group
 * map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.View.Bundles
{
    public class BundleMeta
    {
        public enum EType
        {
            Undefined,
            FirstSession,
            NeedToPreload,
            GroupsOnly
        }

        private const string KEY_TYPE = "type";
        private const string KEY_GROUPS = "groups";

        public readonly EType type;
        public readonly Dictionary<string, string[]> groupIds;

        /// <summary>
        /// Turns each JSON array element into its string form.
        /// </summary>
        private static Func<Variant, string> vx = v => v.ToString();

        private BundleMeta(EType type, Dictionary<string, string[]> groupIds)
        {
            this.type = type;
            this.groupIds = groupIds;
        }

        /// <summary>
        /// The result always has a non-null group map. It is empty when the JSON is not an object,
        /// has no groups key, or fails before the groups are read.
        /// </summary>
        public static BundleMeta ParseFromJSON(string json)
        {
            var type = EType.Undefined;
            var groupIds = new Dictionary<string, string[]>();

            try
            {
                var jsonObject = JSON.Load(json) as ProxyObject;
                if (jsonObject != null)
                {
                    Variant value;
                    if (jsonObject.TryGetValue(KEY_TYPE, out value))
                    {
                        StringUtils.TryParseEnum(value.ToString(), out type);
                    }

                    if (jsonObject.TryGetValue(KEY_GROUPS, out value))
                    {
                        var groups = value as ProxyObject;
                        if (groups != null)
                        {
                            foreach (var kvp in groups)
                            {
                                // A group whose value is not an array is skipped.
                                var keys = kvp.Value as ProxyArray;
                                if (keys != null)
                                {
                                    groupIds[kvp.Key] = keys.Select(vx).ToArray();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            return new BundleMeta(type, groupIds);
        }

        /// <summary>
        /// The groups key is written only when there is at least one group; ParseFromJSON reads its
        /// absence as an empty map.
        /// </summary>
        public static string ToJSON(EType type, Dictionary<string, string[]> groupIds)
        {
            var jsonObject = new Dictionary<string, object>();
            jsonObject.Add(KEY_TYPE, type);

            if (groupIds != null && groupIds.Count > 0)
            {
                jsonObject.Add(KEY_GROUPS, groupIds);
            }

            return JSON.Dump(jsonObject);
        }
    }
}
