/*
 * Fills the result banner labels and fires Animator triggers for win, lose, draw, discard and
 * prediction results. Three helpers share the work. ShowPlayerWin puts localized win or lose text
 * in the large font and hides the info label. ShowPredition puts the player's name in the smaller
 * font under a localized info line. ShowDraw uses the draw colour with either the animated or the
 * instant draw trigger. The shadow label always copies the result label's text and size.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Showdown
{
	public class WhoWinAnimation : MonoBehaviour
	{
		/// <summary>
		/// Localization keys passed to Locale.GetText; only the winner and loser keys are public.
		/// </summary>
		public const string KEY_WINNER = "ET_YOU_WIN";
		public const string KEY_LOSER = "ET_YOU_LOSE";
		private const string KEY_DRAW = "ET_ROUND_DRAW";
		private const string KEY_DISCARD = "ET_ROUND_DISCARDED";
		private const string KEY_WINNER_PREDICTION = "ET_ROUND_WINNER_PREDICTION";

		/// <summary>
		/// Animator trigger names; each must match a parameter in the Animator controller exactly,
		/// spelling included.
		/// </summary>
		private const string YOU_WIN = "YouWin";
		private const string YOU_LOSE = "YouLose";
		private const string DRAW = "Draw";
		private const string YOU_WIN_INSTANT = "YouWinInstant";
		private const string YOU_LOOSE_INSTANT = "YouLooseInstant";
		private const string DRAW_INSTANT = "DrawInstant";

		[SerializeField]
		protected Animator _animator;
		[SerializeField]
		protected UILabel _resultLabel;
		[SerializeField]
		protected UILabel _resultLabelShadow;
		[SerializeField]
		protected UILabel _winInfoLabel;
		[SerializeField]
		protected BattleColorSettings _colorSettings;
		/// <summary>
		/// The inspector can override these defaults. WINNER_FONT sizes result text, and INFO_FONT
		/// sizes the player's name in predictions.
		/// </summary>
		[SerializeField]
		private int WINNER_FONT = 180;
		[SerializeField]
		private int INFO_FONT = 120;

		/// <summary>
		/// A discard reuses the draw layout and colour with its own text.
		/// </summary>
		public void ShowDiscard()
		{
			ShowDraw(KEY_DISCARD);
		}

		public void ShowDraw()
		{
			ShowDraw(KEY_DRAW);
		}
		
		public void ShowUser()
		{
			ShowPlayerWin(_colorSettings.userColor, YOU_WIN, Locale.GetText(KEY_WINNER));
		}

		public void ShowOpponent()
		{
			ShowPlayerWin(_colorSettings.opponentColor, YOU_LOSE, Locale.GetText(KEY_LOSER));
		}

		public void ShowPredictionUser(string name)
		{
			ShowPredition(name, _colorSettings.userColor, YOU_WIN, Locale.GetText(KEY_WINNER_PREDICTION));
		}

		public void ShowPredictionOpponent(string name)
		{
			ShowPredition(name, _colorSettings.opponentColor, YOU_LOSE, Locale.GetText(KEY_WINNER_PREDICTION));
		}

		/// <summary>
		/// The instant variants differ only in the trigger they set; the labels are filled the same
		/// way.
		/// </summary>
		public void ShowUserInstant()
		{
			ShowPlayerWin(_colorSettings.userColor, YOU_WIN_INSTANT, Locale.GetText(KEY_WINNER));
		}

		public void ShowOpponentInstant()
		{
			ShowPlayerWin(_colorSettings.opponentColor, YOU_LOOSE_INSTANT, Locale.GetText(KEY_LOSER));
		}

		public void ShowDrawInstant()
		{
			ShowDraw(KEY_DRAW, true);
		}

		public void ShowDiscardInstant()
		{
			ShowDraw(KEY_DISCARD, true);
		}

		/// <summary>
		/// When animate is false only the labels change and no trigger is set.
		/// </summary>
		private void ShowPlayerWin(UnityEngine.Color color, string trigger, string infoLabel, bool animate = true)
		{
			_winInfoLabel.cachedGameObject.SetActive(false);

			_resultLabel.color = color;
			_resultLabel.text = infoLabel;
			_resultLabel.fontSize = WINNER_FONT;

			_resultLabelShadow.text = infoLabel;
			_resultLabelShadow.fontSize = WINNER_FONT;

			if (animate)
			{
				_animator.SetTrigger(trigger);
			}
		}

		/// <summary>
		/// Unlike the other helpers, this one shows the info label, which holds the prediction text
		/// above the name.
		/// </summary>
		private void ShowPredition(string name, UnityEngine.Color color, string trigger, string infoLabel)
		{
			_winInfoLabel.cachedGameObject.SetActive(true);
			_winInfoLabel.text = infoLabel;

			_resultLabel.fontSize = INFO_FONT;
			_resultLabel.gameObject.SetActive(true);
			_resultLabel.color = color;
			_resultLabel.text = name;

			_resultLabelShadow.text = name;
			_resultLabelShadow.fontSize = INFO_FONT;

			_animator.SetTrigger(trigger);
		}

		private void ShowDraw(string locKey, bool instant = false)
		{
			_winInfoLabel.cachedGameObject.SetActive(false);

			_resultLabel.fontSize = WINNER_FONT;
			_resultLabel.gameObject.SetActive(true);
			_resultLabel.color = _colorSettings.drawColor;
			_resultLabel.text = Locale.GetText(locKey);

			// The shadow copies the localized text after it is set, so both labels always match.
			_resultLabelShadow.text = _resultLabel.text;
			_resultLabelShadow.fontSize = WINNER_FONT;

			_animator.SetTrigger(instant ? DRAW_INSTANT : DRAW);
		}
	}
}
