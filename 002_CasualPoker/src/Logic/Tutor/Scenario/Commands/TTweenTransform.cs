/*
 * Tutor command that tweens a scene object, found by name or path, to a target local position or
 * scale with DOTween, and finishes when the tween completes. The live tweener is kept so ClearAll
 * can kill an unfinished tween.
 */
using CasualPoker.Dto.Response.Utils;
using DG.Tweening;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands {

public class TTweenTransform : TCommand {
	enum ETweenType {
		none,
		scale,
		pos
	}

	//data
	ETweenType _tweenType;
	Ease _ease;
	float _tweenTime;
	Vector3 _targetValue;
	string _transformPath;

	Tweener _tweener;


	public TTweenTransform (TutorContext context, ProxyObject data) : base (context, data) {
	}

	protected override void Parse (ProxyObject data) {
		base.Parse (data);
		_tweenType = data["tweenType"].AsEnum<ETweenType>();
		_ease = data["ease"].AsEnum<Ease>();
		_tweenTime = data["tweenTime"];
		_targetValue = data["targetValue"].Make<Vector3>();
		_transformPath = data["transformPath"];
	}

	protected override void StartInternal () {
		GameObject go = GameObject.Find(_transformPath);
		if (go == null) {
			Debug.LogError("[TTweenTransform] can't find game object: " + _transformPath);
			FatalError();
			return;
		}

		Transform tr = go.transform;
		// Any tween type other than pos or scale ends in FatalError here before a tween is
		// created.
		if (_tweenType == ETweenType.pos) {
			// Position moves in local space, so targetValue is relative to the parent; tweenTime
			// is the duration in seconds.
			_tweener = tr.DOLocalMove(_targetValue, _tweenTime);
		} else if (_tweenType == ETweenType.scale) {
			_tweener = tr.DOScale(_targetValue, _tweenTime);
		} else {
			Debug.LogError("[TTweenTransform] unknown tween type");
			FatalError();
			return;
		}
		_tweener.SetEase(_ease);
		_tweener.OnComplete(OnTweenComplete);
	}

	protected override void ClearAll () {
		if (_tweener != null) {
			_tweener.Kill();
			_tweener = null;
		}
	}

	void OnTweenComplete () {
		// The reference is cleared before Finish so a later ClearAll does not kill a tween that
		// has already completed.
		_tweener = null;
		Finish();
	}
}

}
