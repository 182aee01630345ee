/*
 * Renders one tutorial step over the game UI: blackout, lifted objects, rotating messages, pointer
 * hint, balloons and a description label. ShowStep replaces whatever the previous step showed.
 * HideStep fades the blackout, and OnAnimHideComplete fires when that fade ends. Objects lifted in
 * Init stay lifted across steps until ResetAll returns them. The click blocker is switched only
 * from outside, through ActivateClickBlocker and DeactivateClickBlocker.
 */
using System;
using System.Collections.Generic;

using CasualPoker.Logic.Tutor.View;
using CasualPoker.View;
using CasualPoker.View.SceneViews.Base;

using DG.Tweening;

using UnityEngine;

namespace CasualPoker.Logic.Tutor.View
{
	public class TVMainView : MonoBehaviour
	{
		/// <summary>
		/// Fade duration, in seconds, of the blackout alpha animation.
		/// </summary>
		private const float ANIM_TIME = 0.1f;

		[SerializeField] protected UIWidget _blackOut;
		[SerializeField] protected TVHint _hint;
		[SerializeField] protected LayerMask _clickableLayer;
		[SerializeField] protected LayerMask _nonClickableLayer;
		[SerializeField] protected Transform _clickableParent;
		[SerializeField] protected Transform _nonClickableParent;
		[SerializeField] protected GameObject _clickBlocker;
		[SerializeField] protected Transform _balloonParent;
		[SerializeField] protected BalloonHint _balloonPrefab;
		[SerializeField] protected TVMessage _message;
		[SerializeField] protected UILabel _description;

		[SerializeField] protected Animator _animator;

		/// <summary>
		/// Objects lifted for the whole session are kept apart from per-step highlights, so step
		/// changes do not return them.
		/// </summary>
		private List<TVHighlightedObj> _constantHighlightedObjs;

		private RectAlphaAnimation _blackOutAnim;
		private List<TVHighlightedObj> _highlightedObjects;
		private SimpleParentPrefabPool<BalloonHint> _balloonPool;

		private Transform _trans;

		public event Action OnAnimHideComplete;


		/// <summary>
		/// Must run before any other method, because it creates the list, the animation and the
		/// pool they use. ResetAll runs before the constant objects are lifted, so its restore step
		/// finds none yet.
		/// </summary>
		public void Init(Transform[] constantHighlightedObjs)
		{
			_trans = transform;
			_highlightedObjects = new List<TVHighlightedObj>();

			_hint.Init();

			_blackOutAnim = new RectAlphaAnimation(_blackOut, ANIM_TIME, true);
			_blackOutAnim.OnHideComplete += HideCompleteHandler;

			_balloonPool = new SimpleParentPrefabPool<BalloonHint>(_balloonParent, _balloonPrefab, true, false);
			_balloonPool.OnFlushObject += OnFlushPoolBalloon;
			_balloonPool.OnCreateObject += OnCreatePoolBalloon;

			ResetAll();
			InitConstantHighlightedObjects(constantHighlightedObjs);
		}

		public void ActivateClickBlocker()
		{
			_clickBlocker.SetActive(true);
		}

		public void DeactivateClickBlocker()
		{
			_clickBlocker.SetActive(false);
		}

		/// <summary>
		/// Positions in data are offsets that AlignDataObjects turns into view-local coordinates.
		/// The alignment loop must therefore finish before the hint and the balloons read those
		/// positions.
		/// </summary>
		public void ShowStep(TVShowData data)
		{
			// blackout
			if (data.showBlackout) {
				// An already visible blackout is snapped to full rather than faded in again.
				if (_blackOutAnim.isActive) {
					_blackOutAnim.ShowInstant();
				}
				else {
					_blackOutAnim.Show();
				}
			}
			else {
				_blackOutAnim.Hide();
			}

			// highlighted objects
			RestoreHighlightedObjects();
			// The previous step's objects were returned to their parents just above, before the
			// new ones are lifted.
			if (data.highlightedObjects != null) {
				foreach (TVShowData.HighlightedObject hObj in data.highlightedObjects) {
					// Alignment writes the shifted hint or balloon position back into data.
					AlignDataObjects(data, hObj);
					TVHighlightedObj hLightObj = Highlight(hObj);
					_highlightedObjects.Add(hLightObj);
				}
			}

			_message.ShowMessages(data.messages);
			_hint.Show(data.hintType, data.hintPos, data.hintRotation);

			// balloons
			_balloonPool.Flush();
			// The flush above hid every balloon of the last step, so each balloon taken here is
			// activated explicitly.
			if (data.balloons != null) {
				foreach (TVShowData.BalloonObject bObj in data.balloons) {
					BalloonHint hint = _balloonPool.GetObject();
					hint.ShowHint(Locale.GetText(bObj.text), !bObj.isUpHint, bObj.flipX);
					TransformUtils.SetPos2D(hint.mainWidget.cachedTransform, bObj.pos.x, bObj.pos.y);
					hint.mainWidget.cachedGameObject.SetActive(true);
				}
			}

			// A description is shown only when its key is non-empty; the key is localized and
			// placed at descPosY.
			bool isDesc = !string.IsNullOrEmpty(data.description);
			_description.cachedGameObject.SetActive(isDesc);
			if (isDesc) {
				_description.text = Locale.GetText(data.description);
				TransformUtils.SetPosY(_description.cachedTransform, data.descPosY);
				_animator.SetTrigger("DescriptionShow");
			}
		}

		/// <summary>
		/// Call after scene activation
		/// </summary>
		public void ResetAll()
		{
			DeactivateClickBlocker();
			_blackOutAnim.ResetAll();
			HideInstantPart();
			// This also returns the constant highlighted objects and empties their list, so they
			// stay in place until Init runs again.
			RestoreConstantHighlightedObjects();
		}

		/// <summary>
		/// The blackout fades out while everything else vanishes at once.
		/// </summary>
		public void HideStep()
		{
			_blackOutAnim.Hide();
			HideInstantPart();
		}

		public void HideInstantPart()
		{
			_hint.HideAll();
			_message.Hide();

			RestoreHighlightedObjects();
			
			_balloonPool.Flush();

			_description.cachedGameObject.SetActive(false);
		}

		/// <summary>
		/// Constant objects are built as non-clickable, so they go to the non-clickable parent and
		/// layer.
		/// </summary>
		private void InitConstantHighlightedObjects(Transform[] objects)
		{
			_constantHighlightedObjs = new List<TVHighlightedObj>();
			foreach (Transform obj in objects) {
				TVHighlightedObj hLightObj = Highlight(new TVShowData.HighlightedObject(obj, false));
				_constantHighlightedObjs.Add(hLightObj);
			}
		}

		private void RestoreConstantHighlightedObjects()
		{
			if (_constantHighlightedObjs == null) {
				return;
			}
			for (int i = 0; i < _constantHighlightedObjs.Count; i++) {
				_constantHighlightedObjs[i].Restore();
			}
			_constantHighlightedObjs.Clear();
		}

		private void HideCompleteHandler()
		{
			OnAnimHideComplete.Fire();
		}

		/// <summary>
		/// New pooled balloons take this view's layer so they match the rest of the overlay.
		/// </summary>
		private void OnCreatePoolBalloon(BalloonHint hint)
		{
			GameObjectUtils.SetLayerRecursively(hint.mainWidget.cachedTransform, gameObject.layer);
		}

		private void OnFlushPoolBalloon(BalloonHint hint)
		{
			hint.mainWidget.cachedGameObject.SetActive(false);
		}

		/// <summary>
		/// Clickable objects go to the clickable parent and layer and also have their drag-scroll
		/// disabled. All other objects go to the non-clickable parent and layer.
		/// </summary>
		private TVHighlightedObj Highlight(TVShowData.HighlightedObject ho)
		{
			int layerMask = ho.isClickable ? _clickableLayer.value : _nonClickableLayer.value;
			int layer = MaskToLayer(layerMask);
			Transform newParent = ho.isClickable ? _clickableParent : _nonClickableParent;
			TVHighlightedObj hLightObj = TVHighlightedObj.Highlight(ho.GetObject(), newParent, layer, ho.isClickable);
			return hLightObj;
		}

		private void RestoreHighlightedObjects()
		{
			for (int i = 0; i < _highlightedObjects.Count; i++) {
				_highlightedObjects[i].Restore();
			}
			_highlightedObjects.Clear();
		}

		/// <summary>
		/// isHintObj takes precedence. balloonIndexObj is 1-based and 0 means no balloon, so a
		/// value of 2 shifts data.balloons[1].
		/// </summary>
		private void AlignDataObjects(TVShowData data, TVShowData.HighlightedObject ho)
		{
			if (ho.isHintObj) {
				data.hintPos = AlignPosition(data.hintPos, ho);
			}
			else if (ho.balloonIndexObj > 0) {
				int balloonIndex = ho.balloonIndexObj - 1;
				Vector2 balloonPos = data.balloons[balloonIndex].pos;
				data.balloons[balloonIndex].pos = AlignPosition(balloonPos, ho);
			}
		}

		/// <summary>
		/// Adds the object's position, in this view's local space, to the offset. For example,
		/// offset (0, 50) over an object at local (120, -30) gives (120, 20).
		/// </summary>
		private Vector2 AlignPosition(Vector2 pos, TVShowData.HighlightedObject ho)
		{
			Vector3 hintObjPos = _trans.InverseTransformPoint(ho.GetObject().position);
			pos.x += hintObjPos.x;
			pos.y += hintObjPos.y;
			return pos;
		}

		/// <summary>
		/// Returns the index of the highest set bit. For example, 256 (layer 8) shifts right eight
		/// times to reach 1 and returns 8. A zero mask returns 0.
		/// </summary>
		private static int MaskToLayer(int mask)
		{
			for (int i = 0; i < 32; i++) {
				if (mask == 1) {
					return i;
				}
				mask = mask >> 1;
			}
			return 0;
		}
	}
}
