/*
 * Shows the clan section of a player profile: either the clan's title, icon, tag and the player's
 * role, or a no-clan block. SetData stores the clan info and swaps in a role controller, moving
 * the PlayerClanStatusUpdate subscription to it. Each status update re-runs UpdateView and then
 * raises ViewUpdateEvent so the owning window can re-align its rows. UpdateView asks the
 * controller for live player data and the allowed role actions. It maps them onto one promote and
 * one demote button, whose chosen actions the click handlers later send.
 */
using CasualPoker.Model.Clans;
using CasualPoker.View.Clans;
using CasualPoker.View.Clans.ClanIcons;
using CasualPoker.View.Clans.Roles;
using CasualPoker.View.Windows.Modal;
using JetBrains.Annotations;
using System;
using UnityEngine;

namespace CasualPoker.View.Windows.PlayerProfile
{
public class PlayerProfileClanPart : MonoBehaviour
{
	[UnityEngine.SerializeField]
	protected UILabel _title;
	[UnityEngine.SerializeField]
	protected PrefabIcon _icon;
	[UnityEngine.SerializeField]
	protected ClanPlayerRoleView _roleView;
	[UnityEngine.SerializeField]
	protected GameObject _allRoleButtons;
	[UnityEngine.SerializeField]
	protected GameObject _promoteBut;
	[UnityEngine.SerializeField]
	protected UILabel _promoteButLabel;
	[UnityEngine.SerializeField]
	protected GameObject _demoteBut;
	[UnityEngine.SerializeField]
	protected UILabel _demoteButLabel;
	[UnityEngine.SerializeField]
	protected GameObject _inClanPart;
	[UnityEngine.SerializeField]
	protected GameObject _noClanPart;
	[UnityEngine.SerializeField]
	protected GameObject _clanInfoBut;
	[UnityEngine.SerializeField]
	protected UILabel _clanTag;
	[UnityEngine.SerializeField]
	protected GameObject _allClanView;
	/// <summary>
	/// Null when the profile offers no role management; UpdateView and every click handler check it
	/// before use.
	/// </summary>
	private ClanRoleProfileController _roleController;
	private ClanPlayerInfo _data;
	/// <summary>
	/// Set by UpdateView from the promote-type action in the controller's list and read by
	/// OnClickPromote; it keeps its old value when no such action is offered, but the button is
	/// hidden then.
	/// </summary>
	private EClanRoleAction _promoteAction;
	private EClanRoleAction _demoteAction;

	public event System.Action ShowClanEvent;
	public event System.Action ViewUpdateEvent;

	/// <summary>
	/// A null data shows the no-clan block and drops any previous controller. The clan-info button
	/// shows only when no controller is passed. The controller is set before UpdateView, which
	/// reads it.
	/// </summary>
	public void SetData(ClanPlayerInfo data, ClanRoleProfileController roleController)
	{
		_data = data;

		_inClanPart.SetActive(data != null);
		_noClanPart.SetActive(data == null);
		_clanInfoBut.SetActive(roleController == null);

		if (data == null)
		{
			SetRoleController(null);
		}
		else
		{
			SetRoleController(roleController);
			_title.text = _data.title;
			_icon.SetId(_data.icon);
			// A null or empty tag hides the whole tag container; activeSelf is compared first so
			// SetActive runs only on a real change.
			var useClanContainer = !string.IsNullOrEmpty(_data.tag);
			if (_allClanView.activeSelf != useClanContainer)
			{
				_allClanView.SetActive(useClanContainer);
			}
			if (useClanContainer)
			{
				_clanTag.text = _data.GetTagViewStr();
			}
			UpdateView();
		}
	}

	[UsedImplicitly]
	public void OnClickPromote()
	{
		if (_roleController != null)
		{
			// Handing over leadership asks for confirmation in a yes/no modal first; only the yes
			// button sends MakeALeader.
			if (_promoteAction == EClanRoleAction.MakeALeader)
			{
				ModalData data = new ModalData(Locale.GetText("ET_CLAN_MAKE_LEADER_QUESTION"), (string)null);
				data.AddNoButton(null);
				data.AddYesButton(() => _roleController.SendAction(EClanRoleAction.MakeALeader));
				PokerWinUtils.OpenInfoModalWindow(data);
			}
			else
			{
				_roleController.SendAction(_promoteAction);
			}
		}
	}

	[UsedImplicitly]
	public void OnClickDemote()
	{
		if (_roleController != null)
		{
			if (_demoteAction == EClanRoleAction.Kick)
			{
				// The lambda reads _demoteAction when the user confirms, so it sends whatever the
				// field holds at that moment.
				PokerWinUtils.OpenConfirmWindow(() => _roleController.SendAction(_demoteAction));
			}
			else
			{
				_roleController.SendAction(_demoteAction);
			}
		}
	}

	[UsedImplicitly]
	public void OnClickShowClan()
	{
		if (_data != null)
		{
			ShowClanEvent.Fire();
		}
	}

	private void OnDestroy()
	{
		SetRoleController(null);
	}

	/// <summary>
	/// Moves the subscription from the old controller to the new one; passing null only
	/// unsubscribes, so OnDestroy uses it to detach.
	/// </summary>
	private void SetRoleController(ClanRoleProfileController c)
	{
		if (_roleController != null)
		{
			_roleController.PlayerClanStatusUpdate -= OnPlayerClanStatusUpdate;
		}
		_roleController = c;
		if (_roleController != null)
		{
			_roleController.PlayerClanStatusUpdate += OnPlayerClanStatusUpdate;
		}
	}

	private void OnPlayerClanStatusUpdate()
	{
		UpdateView();
		ViewUpdateEvent.Fire();
	}

	private void UpdateView()
	{
		// With a controller, a null TryGetPlayerData result means the player is out of the clan,
		// so only the no-clan block shows. Without a controller, the role comes from the stored
		// clan info, and the role buttons stay hidden.
		var isOutOfClan = false;
		ClanPlayerData playerData = null;
		if (_roleController != null)
		{
			playerData = _roleController.TryGetPlayerData();
			isOutOfClan = playerData == null;
		}

		_inClanPart.SetActive(!isOutOfClan);
		_noClanPart.SetActive(isOutOfClan);
		if (isOutOfClan) return;

		if (playerData != null)
		{
			_roleView.SetData(playerData.role, true);
		}
		else
		{
			_roleView.SetData(_data.role, true);
		}
		_allRoleButtons.SetActive(_roleController != null);
		if (_roleController == null) return;

		// Both buttons start hidden on every update, so actions no longer offered disappear. If
		// several actions map to one button, the last one in the list wins.
		_promoteBut.SetActive(false);
		_demoteBut.SetActive(false);

		var actions = _roleController.GetAllActions();
		foreach (var eAction in actions)
		{
			switch (eAction)
			{
				case EClanRoleAction.Promote:
				case EClanRoleAction.MakeALeader:
					_promoteBut.SetActive(true);
					// The key always uses Promote, even for MakeALeader, while the demote label
					// follows the actual action, e.g. ET_CLAN_ACTION_Kick.
					_promoteButLabel.text = Locale.GetText("ET_CLAN_ACTION_" + EClanRoleAction.Promote);
					_promoteAction = eAction;
					break;
				case EClanRoleAction.Demote:
				case EClanRoleAction.Kick:
					_demoteBut.SetActive(true);
					_demoteButLabel.text = Locale.GetText("ET_CLAN_ACTION_" + eAction);
					_demoteAction = eAction;
					break;
			}
		}
	}
}
}
