/*
 * Parses the quest list reply: two remaining-time values wrapped in TimeMark, the active-quest
 * limit, and each quest object converted by ParseQuest. A missing or empty "quests" array gives an
 * empty array, never null.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Quests;
using TinyJSON;
using Utils;

namespace CasualPoker.Dto.Response.Quests {
    public class QuestsAllResponseDto : ResponseDto {
        public readonly TimeMark timeRemainChange;
        public readonly TimeMark timeRemainNew;
        public readonly Quest[] quests;
        public readonly int maxActiveQuestsCount;

        public QuestsAllResponseDto(Variant json) : base(CommandType.EClientCommand.QuestsAll) {
            timeRemainChange = new TimeMark(json["timeRemainChange"].AsInt());
            timeRemainNew = new TimeMark(json["timeRemainNew"].AsInt());
            maxActiveQuestsCount = json["maxQuests"].AsInt();
            var questsData = json["quests"] as ProxyArray;
            if (questsData == null || questsData.Count == 0) {
                quests = new Quest[0];
            } else {
                quests = new Quest[questsData.Count];
                for (int i = 0; i < quests.Length; ++i) {
                    // Each element is cast to ProxyObject, so a non-object element reaches
                    // ParseQuest as null.
                    quests[i] = ParseQuest(questsData[i] as ProxyObject);
                }
            }
        }

        /// <summary>
        /// Copies the scalar fields by implicit Variant conversion and turns the "bonuses" array
        /// into resources through the shared ParseResources extension.
        /// </summary>
        private static Quest ParseQuest(ProxyObject json) {
            var quest = new Quest() {
                id = json["id"],
                classType = json["class"],
                required = json["required"],
                progress = json["progress"],
                description = json["description"],
                bonuses = (json["bonuses"] as ProxyArray).ParseResources()
            };
            return quest;
        }
    }
}
