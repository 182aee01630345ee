/*
 * Cycles through localized tutorial messages in one label, switching when each message's reading
 * time has passed. Reading time grows with text length and is bounded by the inspector limits.
 */
using UnityEngine;

namespace CasualPoker.Logic.Tutor.View
{
	public class TVMessage : MonoBehaviour
	{
		private const float SYMBOLS_PER_SECOND = 10f;

		[SerializeField] protected UILabel _label;

		[SerializeField] protected float _minShowTime;
		[SerializeField] protected float _maxShowTime;

		private string[] _curMessages;
		private int _curIndex;
		private float _nextSwitchTime;


		public void ShowMessages(string[] messages)
		{
			if (messages == null || messages.Length == 0) {
				Hide();
			}
			else {
				_curMessages = messages;
				// Starting past the end makes the first ShowNextMessage wrap to index 0.
				_curIndex = _curMessages.Length;
				ShowNextMessage();
				gameObject.SetActive(true);
			}
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		private void Update()
		{
			if (_curMessages == null || _curMessages.Length == 0) {
				Hide();
				return;
			}

			if (Time.time >= _nextSwitchTime) {
				ShowNextMessage();
			}
		}

		private void ShowNextMessage()
		{
			_curIndex++;
			if (_curIndex >= _curMessages.Length) {
				_curIndex = 0;
			}

			_label.text = Locale.GetText(_curMessages[_curIndex]);
			// At ten symbols per second, a 35-character text gets 3.5 seconds before clamping.
			float showTime = _label.text.Length / SYMBOLS_PER_SECOND;
			showTime = Mathf.Clamp(showTime, _minShowTime, _maxShowTime);
			_nextSwitchTime = Time.time + showTime;
		}
	}
}
