/*
 * Shows floating hint labels drawn from a pool and tracks the running ones by HintId. A text-keyed
 * hint whose text is already on screen restarts that label instead of adding another; otherwise a
 * fresh pooled label is keyed and animated. When a label finishes, it is removed from the map and
 * returned to the pool. This object stays active only while the pool has active labels.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.Permanent.Hint
{
	public class HintManager : MonoBehaviour
	{
		[SerializeField]
		protected HintLabel _hintPrefab = null;

		[SerializeField]
		protected HintParams _hintParams = null;

		[SerializeField]
		protected Transform _hintParent = null;
		
		private SimpleParentPrefabPool<HintLabel> _hintPool;
		
		private Dictionary<HintId, HintLabel> _activeHints;

		public void Init()
		{
			// Labels come from a pool built on _hintParent and _hintPrefab, and newly created ones
			// are set up through OnCreateHint.
			_hintPool = new SimpleParentPrefabPool<HintLabel>(_hintParent, _hintPrefab, true, false);
			_hintPool.OnCreateObject += OnCreateHint;
			_hintPool.OnFlushObject += OnFlushHint;

			_activeHints = new Dictionary<HintId, HintLabel>();

			UpdateVisibility();
		}

		public void ResetAll()
		{
			_hintPool.Flush();
			// Terminated labels raise no completion, so the map is cleared here rather than
			// through OnHintAnimComplete.
			_activeHints.Clear();
			
			UpdateVisibility();
		}

		public void ShowHint(string text)
		{
			ShowHint(text, Color.white);
		}
		
		public void ShowHint(string text, Color c)
		{
			HintAnimParams hap = new HintAnimParams();
			hap.text = text;
			hap.color = c;
			
			ShowHint(hap);
		}
		
		public void ShowHint(HintAnimParams hap)
		{
			HintLabel hl = null;
					
			if (!hap.equalByObj)
			{
				HintId id = new HintId(hap.text);
				if (_activeHints.TryGetValue(id, out hl))
				{
					// The terminated label is reused under its existing key, so nothing is added
					// to the map.
					hl.Terminate();
				}
			}

			if (hl == null)
			{
				hl = _hintPool.GetObject();
				var id = hap.GenerateId(hl);
				_activeHints.Add(id, hl);
			}

			hl.Animate(hap);

			// Runs after a label has been taken from the pool, so the manager becomes active as
			// soon as a hint is out.
			UpdateVisibility();
		}

		private void OnCreateHint(HintLabel hl)
		{
			hl.Init(_hintParams);
			hl.OnComplete += OnHintAnimComplete;
		}
		
		private void OnFlushHint(HintLabel hl)
		{
			hl.Terminate();
		}

		private void OnHintAnimComplete(HintLabel hl)
		{
			var removeResult = _activeHints.Remove(hl.id);
			_hintPool.ReturnObject(hl);
			
			UpdateVisibility();
		}

		private void UpdateVisibility()
		{
			gameObject.SetActive(_hintPool.activeObjectsCount > 0);
		}
	}
}
