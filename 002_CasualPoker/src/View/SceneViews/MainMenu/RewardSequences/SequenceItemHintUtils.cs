/*
 * Builds localized hint texts for sequence rewards by filling the %Num% and %Color% placeholders,
 * and rounds money amounts down to round figures.
 */
using System.Collections.Generic;
using System.Text;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Res;
using UnityEngine;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public static class SequenceItemHintUtils
	{
		const float ROUND_LOW_COEF = 0.2f;

		/// <summary>
		/// Scales the value by 1 - coef, with coef clamped to 0..1. Results below 5 map to 1 and
		/// results below 10 map to 5. Otherwise the result is floored to a power of ten two digits
		/// below the leading digit, at least 10. Example: 1234 with 0.2 gives 987.2, a rounder of
		/// 10 and 980; 12345 gives 9876, a rounder of 100 and 9800. Values below 2 are returned
		/// unchanged.
		/// </summary>
		public static int RoundRewardValueToLowest( int value, float lowDownCoef ) {
			if( value < 2 ) {
				return value;
			}

			lowDownCoef = Mathf.Clamp01( lowDownCoef );
			var coefVal = value * ( 1 - lowDownCoef );
			if( coefVal < 5 ) {
				return 1;
			}

			if( coefVal < 10f ) {
				return 5;
			}

			var mantRaw = Mathf.FloorToInt( Mathf.Log10( coefVal ) );
			var mant = Mathf.Max( 1, mantRaw - 1 );
			var rounder = Mathf.Pow( 10f, mant );
			return Mathf.RoundToInt( Mathf.Floor( coefVal / rounder ) * rounder );
		}

		public static string GetMoneyText( MoneyResource mr ) {
			var key = "ET_REW_SEQ_HINT_SOFT";
			if( mr.money.type == CasualPoker.Model.MoneyData.EType.dust ) {
				key = "ET_REW_SEQ_HINT_DUST";
			}

			var str = Locale.GetText( key );
			var roundVal = RoundRewardValueToLowest( mr.money.value, ROUND_LOW_COEF );
			return str.Replace( "%Num%", roundVal.ToString( "N0" ) );
		}

		public static string GetAbilityText( CardTypeResource cr ) {
			// The key ends with the rarity enum name, and the color is inserted as hex without a
			// leading '#'.
			var key = "ET_REW_SEQ_HINT_ABILITY_" + cr.rarity;
			var str = Locale.GetText( key );
			var color = ViewConstants.GetAbilityTextColor( cr.rarity );
			return str.Replace( "%Color%", ColorUtility.ToHtmlStringRGBA( color ) );
		}

		public static string GetCapsuleText( CapsuleResource cr, IGameDataController gameData ) {
			var cts = new List< string >();
			if( cts.Count == 0 ) {
				return null;
			}

			var str = Locale.GetText( "ET_REW_SEQ_HINT_CAPSULE" );
			var stb = new StringBuilder();
			foreach( var name in cts ) {
				stb.Append( '\n' );
				stb.Append( name );
			}

			return str.Replace( "%Content%", stb.ToString() );
		}
	}
}
