/*
 * Works out which role actions the current user may take on another member of the same clan, and
 * sends them. CreateIfNeeded returns a controller only when both players share a clan and the
 * target is someone else. Allowed actions are recomputed on each GetAllActions call from the
 * cached clan info, both roles and the clan permissions. While clan info is being fetched, or
 * after an action is sent, actions are refused until an update for the user's clan arrives.
 * Dispose drops those subscriptions.
 */
using System;
using System.Collections.Generic;
using NorleTia;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Request.Clans;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using CasualPoker.View.Windows.PlayerProfile;
using JetBrains.Annotations;

namespace CasualPoker.View.Clans.Roles
{
	public class ClanRoleProfileController
	{
		private readonly User _user;
		private readonly int _playerId;
		private readonly IClanProfiles _profiles;
		private readonly ICommandDispatcher _dispatcher;
		private readonly ClanSettings _clanSettings;
		
		/// <summary>
		/// Buffer that is cleared and refilled on each GetAllActions call.
		/// </summary>
		private List<EClanRoleAction> _actionsList;
		
		private bool _waitingForServer;
		
		public event Action PlayerClanStatusUpdate;
		
		[CanBeNull]
		public static ClanRoleProfileController CreateIfNeeded(ProfileParams pp, BasePlayerData playerData)
		{
			if (playerData.clan == null)
			{
				return null;
			}
			
			//Не в клане
			if (pp.user.clanId == 0)
			{
				return null;
			}
			
			//Не в одном клане
			if (pp.user.clanId != playerData.clan.id)
			{
				return null;
			}
			
			//Свой аккаунт
			if (pp.user.playerData.id == playerData.id)
			{
				return null;
			}
			
			return new ClanRoleProfileController(pp.user, playerData.id, pp.clanProfiles, pp.dispatcher, pp.gameData.settings.clanSettings);
		}
		
		private ClanRoleProfileController(User user, int playerId, IClanProfiles profiles, ICommandDispatcher dispatcher, ClanSettings clanSettings)
		{
			_user = user;
			_playerId = playerId;
			_profiles = profiles;
			_dispatcher = dispatcher;
			_clanSettings = clanSettings;

			_actionsList = new List<EClanRoleAction>();
			
			_profiles.UsersUpdate += OnClanUpdate;
			_profiles.GetClanProfile += OnClanUpdate;

			var userClan = _profiles.TryGetClan(_user.clanId);
			
			// Without cached clan info no action can be computed, so actions stay blocked until
			// the requested info arrives.
			if (userClan == null)
			{
				_waitingForServer = true;
				_profiles.RequestClanInfo(_user.clanId);
			}
		}
		
		[CanBeNull]
		public ClanPlayerData TryGetPlayerData()
		{
			var clanInfo = _profiles.TryGetClan(_user.clanId);
			if (clanInfo == null)
			{
				return null;
			}
			
			var player = ClanUtils.FindPlayer(clanInfo, _playerId);
			return player;
		}
		
		public void SendAction(EClanRoleAction action)
		{
			if (_waitingForServer)
			{
				Log.Warning("[ClanRoleProfileController] waitingForServer");
				return;
			}
			
			// Actions are recomputed here, so an action offered earlier is refused if roles or
			// permissions have changed since.
			var actions = GetAllActions();
			if (!actions.Exists(action))
			{
				Log.Error("[ClanRoleProfileController] unexcpected action: " + action);
				return;
			}
			
			BaseRequestDto req = null;
			switch (action)
			{
				case EClanRoleAction.Promote:
				case EClanRoleAction.MakeALeader:
					req = ClanRequestUtils.Promote(_playerId);
					break;
				case EClanRoleAction.Demote:
					req = ClanRequestUtils.Demote(_playerId);
					break;
				case EClanRoleAction.Kick:
					req = ClanRequestUtils.Kick(_playerId);
					break;
			}
			
			// Blocks further actions until OnClanUpdate sees an update for the user's clan.
			_waitingForServer = true;
			_dispatcher.SendCommand(req);
		}
		
		public EClanRoleAction[] GetAllActions()
		{
			_actionsList.Clear();
			
			FillActionsList();
			
			return _actionsList.ToArray();
		}
		
		public void Dispose()
		{
			_profiles.UsersUpdate -= OnClanUpdate;
			_profiles.GetClanProfile -= OnClanUpdate;
		}
		
		private void OnClanUpdate(ClanInfo clanInfo)
		{
			if (clanInfo.id == _user.clanId)
			{
				_waitingForServer = false;
				PlayerClanStatusUpdate.Fire();
			}
		}
		
		private void FillActionsList()
		{
			var clanInfo = _profiles.TryGetClan(_user.clanId);
			if (clanInfo == null)
			{
				return;
			}

			var player = ClanUtils.FindPlayer(clanInfo, _playerId);
			if (player == null)
			{
				return;
			}
			
			var user = ClanUtils.FindPlayer(clanInfo, _user.playerData.id);
			// Roles compare by enum value. If the user's role is not above the target's, no action
			// is offered.
			if (user.role <= player.role)
			{
				return;
			}

			// A Member target can be promoted or kicked, an Elder promoted or demoted, and a
			// Coleader made leader or demoted; any other role gets nothing. Each action also needs
			// a permission: for a Member, Kick appears only if the settings grant member_kick to
			// the user's role.
			switch (player.role)
			{
				case ClanRole.Member:
					TryAddAction(user.role, EClanRoleAction.Promote);
					TryAddAction(user.role, EClanRoleAction.Kick);
					break;

				case ClanRole.Elder:
					TryAddAction(user.role, EClanRoleAction.Promote);
					TryAddAction(user.role, EClanRoleAction.Demote);
					break;

				case ClanRole.Coleader:
					TryAddAction(user.role, EClanRoleAction.MakeALeader);
					TryAddAction(user.role, EClanRoleAction.Demote);
					break;
			}
		}

		private void TryAddAction(ClanRole userRole, EClanRoleAction action)
		{
			var permission = ClanPermission.Undefined;
			// Promote and MakeALeader share the promote permission; an unmapped action reaches
			// HasPermission as Undefined.
			switch (action)
			{
				case EClanRoleAction.Promote:
				case EClanRoleAction.MakeALeader:
					permission = ClanPermission.promote;
					break;

				case EClanRoleAction.Demote:
					permission = ClanPermission.demote;
					break;

				case EClanRoleAction.Kick:
					permission = ClanPermission.member_kick;
					break;

			}

			if (_clanSettings.HasPermission(userRole, permission))
			{
				_actionsList.Add(action);
			}
		}
	}
}
