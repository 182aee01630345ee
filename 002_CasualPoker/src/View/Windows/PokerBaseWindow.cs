/*
 * Base for the game's NGUI windows on top of the window system's BaseWindow. It maps the window
 * type enum onto a WindowType and turns the manager's sorting order into panel sorting orders for
 * every UIPanel under the window. It plays open and close sounds, and for many-sounds windows
 * fades the music down on show and back up on clear. Subclasses set whole-screen, blur, blackout,
 * click blocking, loading controller and sounds by overriding virtual properties.
 */
using NorleTia.Audio;
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.Windows.Loading;
using UnityEngine;

namespace CasualPoker.View.Windows
{
[RequireComponent(typeof(UIPanel))]
public abstract class PokerBaseWindow : BaseWindow
{
	private const int START_SORT_ORDER = 100;

	[UnityEngine.SerializeField]
	protected UIWidget _backWidget;

	[UnityEngine.SerializeField]
	protected AudioCustomSettings _audioCustomSettings;

	/// <summary>
	/// One shared instance is returned for every window that does not override loadingController.
	/// </summary>
	private static readonly WindowLoadingController DUMMY_LOADING_CONTROLLER = new DummyLoadingController();

	private UIPanel[] _allPanels;
	private Transform _trans;
	private GameObject _go;

	#region Abstract Properties
	protected abstract EWindowType pokerWindowType { get; }
	#endregion

	#region Static methods
	/// <summary>
	/// Logical orders count downward from 100: logic order 0 gives 100 and 3 gives 97, so a higher
	/// logical order is drawn beneath a lower one.
	/// </summary>
	public static void SetPanelSortingOrder(UIPanel panel, int logicSortingOrder) {
		panel.useSortingOrder = true;
		panel.sortingOrder = START_SORT_ORDER - logicSortingOrder;
	}

	/// <summary>
	/// Logic order -1 maps to 101, above any window whose logic order is 0 or more.
	/// </summary>
	public static void SetPanelSortingOrderAboveWindows(UIPanel panel) {
		SetPanelSortingOrder(panel, -1);
	}
	#endregion

	#region Properties
	public Transform cachedTrans {
		get {
			if (_trans == null) {
				_trans = transform;
			}
			return _trans;
		}
	}

	public GameObject cachedGO {
		get {
			if (_go == null) {
				_go = gameObject;
			}
			return _go;
		}
	}
	#endregion

	#region Virtual Properties
	public override WindowType windowType {
		get { return PokerWindowType.Get(pokerWindowType); }
	}

	public virtual bool isInvisibleBlackout {
		get { return false; }
	}

	public virtual bool isWholeScreenWindow {
		get { return false; }
	}

	/// <summary>
	/// By default only windows that are not whole-screen use blur.
	/// </summary>
	public virtual bool isNeedToUseBlur {
		get {
			return !isWholeScreenWindow;
		}
	}

	public virtual bool needToBlockClicks {
		get { return true; }
	}

	public virtual WindowLoadingController loadingController {
		get { return DUMMY_LOADING_CONTROLLER; }
	}

	protected virtual EEventTag openSoundEvent {
		get { return EEventTag.WindowOpen; }
	}

	protected virtual EEventTag closeSoundEvent {
		get { return EEventTag.WindowClose; }
	}

	protected virtual bool isManySoundsWindow {
		get { return false; }
	}
	#endregion

	#region Overridden methods
	protected override void SortingOrderUpdatedHandler(int sortingOrder) {
		// Panels are collected lazily if sorting arrives before Init. The array is cached, so
		// panels added later need UpdateAndSortPanels.
		if (_allPanels == null) {
			UpdateAllPanels();
		}
		if (_allPanels.Length == 0) {
			return;
		}

		for (var i = 0; i < _allPanels.Length; i++) {
			SetPanelSortingOrder(_allPanels[i], sortingOrder);
		}
	}

	protected override void Init() {
		base.Init();
		UpdateAllPanels();
		CheckBackWidget();
	}

	protected override void OnBeforeOnShow() {
		if (isManySoundsWindow) {
			// Without audio settings the music is left unchanged and an error is logged; the open
			// sound still plays.
			if (_audioCustomSettings != null) {
				CPAudioController.musicChannel.FadeToVolume(_audioCustomSettings.importantWindowMusicFadeDuration, _audioCustomSettings.importantWindowMusicVolume);
			}
			else Debug.LogError("[PokerBaseWindow] null audio settings for 'Many Sounds Window'");
		}
		CPAudioController.PlayEvent(openSoundEvent);
	}

	protected override void OnBeforeClearState() {
		if (isManySoundsWindow) {
			if (_audioCustomSettings != null) {
				CPAudioController.musicChannel.Unmute(_audioCustomSettings.importantWindowMusicFadeDuration);
			}
			else Debug.LogError("[PokerBaseWindow] null audio settings for 'Many Sounds Window'");
		}
	}

	protected override void OnCloseAnimStart() {
		CPAudioController.PlayEvent(closeSoundEvent);
	}

	protected override IOpenCloseAnimation CreateOpenCloseAnimation() {
		// An animation component on the window takes precedence. Otherwise whole-screen windows
		// fade the back widget's alpha, with 0.2 passed in, and other windows use
		// DefaultAnimation.
		var anim = GetComponent<IOpenCloseAnimation>();
		if (anim == null) {
			if (isWholeScreenWindow) {
				anim = new AlphaBackAnimation(_backWidget, 0.2f);
			}
			else {
				anim = new DefaultAnimation(transform);
			}
		}
		return anim;
	}
	#endregion

	#region Protected / Private methods
	/// <summary>
	/// Re-scans child panels, optionally inactive ones, and reapplies the current sorting order to
	/// all of them.
	/// </summary>
	protected void UpdateAndSortPanels(bool includeInactive = false) {
		UpdateAllPanels(includeInactive);
		SetSortingOrder(sortingOrder);
	}

	protected void UpdateAllPanels(bool includeInactive = false) {
		_allPanels = GetComponentsInChildren<UIPanel>(includeInactive);
	}

	private void CheckBackWidget() {
		// Only windows that can be closed with the back button need a back widget; a missing one
		// is logged with the window type.
		if (!canBeClosedWithBackButton) {
			return;
		}

		if (_backWidget == null) {
			Debug.LogErrorFormat("[{0}] set _backWidget property!", pokerWindowType);
		}
		else if (!isWholeScreenWindow) {
			var backCol = _backWidget.GetComponent<Collider>();
		}
	}
	#endregion
}
}
