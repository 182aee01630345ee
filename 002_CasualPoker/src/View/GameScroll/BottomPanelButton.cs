/*
 * A bottom-panel tab button: Init sets its key, localized label, icon and animator parameter hash,
 * and a click is forwarded as OnButtonClick with the button itself. Select and Deselect drive the
 * animator's IsSelected flag. When a notification provider is set, Select marks it viewed and
 * blocks it, and Deselect unblocks it.
 */
using System;
using CasualPoker.Audio;
using CasualPoker.View.SceneViews.Base;
using Utils.Ngui;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.GameScroll {

public class BottomPanelButton : MonoBehaviour {

    private const string SELECTED_PARAMETER_NAME = "IsSelected";

    public event Action<BottomPanelButton> OnButtonClick;

    [SerializeField]
    protected UILabel _label;

    [SerializeField]
    protected UISprite _icon;

    [SerializeField]
    protected Animator _animator;

    [SerializeField]
    protected Transform _notifParent;

    [SerializeField]
    protected NotifCircle _notifViewPrefab;

    private NotifCircle _notifView;
    private INotifProvider _notifProvider;

    private int _selectedParamId;

    private string _keyName;

    /// <summary>
    /// Dictionary key this button was created for; the controller uses it to name the current
    /// selection.
    /// </summary>
    public string keyName { get { return _keyName; } }

    public void Init(string kn, BottomPanelButtonParams butParams) {
        _keyName = kn;
        _label.text = Locale.GetText(butParams.labelLocKey);
        _icon.SetSprite(butParams.iconSpriteName);
        // Select and Deselect use this hash, so Init must run before them.
        _selectedParamId = Animator.StringToHash(SELECTED_PARAMETER_NAME);
    }

    public void SetNotifProvider( INotifProvider np )
    {
        // The notification view is created once; later providers reuse it.
        if(_notifView == null)
        {
            _notifView = _notifParent.AddChildSimple( _notifViewPrefab );
        }
        _notifProvider = np;
        _notifView.SetNotifProvider( np );
    }

    public void Select( ) {
        CheckAnimatorInit();

        if( _notifProvider != null )
        {
            _notifProvider.TryMarkAsViewed();
            // The provider stays blocked while its tab is open and is released again in Deselect.
            _notifProvider.Block();
        }

        _animator.SetBool(_selectedParamId, true);
    }

    public void Deselect() {
        if( _notifProvider != null )
        {
            _notifProvider.Unblock();
        }

        CheckAnimatorInit();
        _animator.SetBool(_selectedParamId, false);
    }

    [UsedImplicitly]
    public void ButtonClickHandler() {
        OnButtonClick.Fire(this);
    }

    private void CheckAnimatorInit() {
        //если анимк нет, то пытаемся отправить значение параметра и типа - "возникает warning"
        if (!_animator.isInitialized) {
            _animator.Rebind();
        }
    }
}
}
