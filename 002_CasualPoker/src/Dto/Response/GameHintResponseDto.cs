/*
 * Parses a battle hint: an optional ability id, a message and optional places to highlight. If
 * parsing fails or the result is not valid, hintData becomes null and the error is logged; callers
 * check isValid before use.
 */
using System;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using static CasualPoker.Model.CommandType;
using NorleTia;
using TinyJSON;

namespace CasualPoker.Dto.Response
{
	public class GameHintResponseDto : ResponseDto
	{
		public BattleHint hintData;
		
		public GameHintResponseDto(Variant data) : base(EClientCommand.GameHint)
		{
			try
			{
				var json = data as ProxyObject;
				hintData = new BattleHint();
				hintData.abilityId = CommonParseUtils.GetValueSave<string>(json, "ability");
				hintData.message = json["message"];
				
				var placesJson = CommonParseUtils.GetSave(json, "highlightPlaces") as ProxyArray;
				hintData.highlightPlaces = BattleHint.ParsePlaces(placesJson);

				// Failing validation is routed through the same catch as parse errors, so every
				// failure leaves hintData null.
				if (!hintData.isValid) throw new Exception("[GameHintResponseDto] can't parse data");
			}
			catch (Exception e)
			{
				hintData = null;
				Log.Error(e.Message);
			}
		}

		public bool isValid => (hintData != null && hintData.isValid);
	}
}
