/*
 * Parses the reward sequence reply: each entry of "rewards" becomes an RSItem, and "nextExp" is
 * deserialized with TinyJSON's Make. Any exception is logged and leaves sequence as an empty
 * array, while nextExp stays null, because it is assigned last.
 */
using System;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.RewardSequences;
using TinyJSON;

public class RewardSequenceResponseDto : ResponseDto {
    public RSItem[] sequence;
    public NextRewardsExp nextExp;
    
    public RewardSequenceResponseDto(Variant json) : base(CasualPoker.Model.CommandType.EClientCommand.RewardSequence) {
        try {
            var rewards = json["rewards"] as ProxyArray;
            sequence = new RSItem[rewards.Count];
            for (int i = 0; i < sequence.Length; i++) {
                sequence[i] = ParseItem(rewards[i]);
            }
            
            nextExp = ParseNextExp(json["nextExp"] as ProxyObject);
        }
        catch (Exception e) {
            sequence = new RSItem[0];
            UnityEngine.Debug.LogException(e);
        }
    }

    /// <summary>
    /// State is mapped with AsEnum, and resources go through the shared ParseResources extension,
    /// the same way quest bonuses do.
    /// </summary>
    private static RSItem ParseItem(Variant json) {
        return new RSItem() {
            id = json["id"],
            exp = json["exp"],
            resources = (json["resources"] as ProxyArray).ParseResources(),
            state = json["state"].AsEnum<RSItem.EState>(),
        };
    }
    
    private static NextRewardsExp ParseNextExp(ProxyObject json) {
        return json.Make<NextRewardsExp>();
    }
}
