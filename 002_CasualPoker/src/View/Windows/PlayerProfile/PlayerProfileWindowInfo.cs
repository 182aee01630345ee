/*
 * ProfileParams bundles the user, command dispatcher, profile and clan stores, game data and error
 * handler that profile windows pass around. PlayerProfileWindowInfo carries one player's id and
 * profile data to the window. Its constructor takes the profile from userProfiles if present,
 * otherwise subscribes to GetProfile and requests it. OnPlayerProfileReceived stores the matching
 * profile, unsubscribes and raises OnDataReady. ShowUser adds rename logic for the local user and
 * ShowPlayer does not, so both rename flags read false for other players.
 */
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using System;
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace CasualPoker.View.Windows.PlayerProfile
{
public class ProfileParams
{
	public readonly User user;
	public readonly ICommandDispatcher dispatcher;
	public readonly IUserProfiles userProfiles;
	public readonly IClanProfiles clanProfiles;
	public readonly IGameDataController gameData;
	public readonly IErrorHandler errorHandler;

	public ProfileParams(User u, ICommandDispatcher cd, IUserProfiles up, IClanProfiles cp, IGameDataController gd, IErrorHandler eh)
	{
		user = u;
		dispatcher = cd;
		userProfiles = up;
		clanProfiles = cp;
		gameData = gd;
		errorHandler = eh;
	}

	public int userId
	{
		get { return user.playerData.id; }
	}
}

public class PlayerProfileWindowInfo : BaseWindowInfo
{
	public readonly ProfileParams profileParams;
	private readonly int _playerId;
	private readonly PlayerProfileChangeNameLogic _changeNameLogic;

	private PlayerProfileWindowInfo(int playerId, ProfileParams pp, PlayerProfileChangeNameLogic nameLogic)
	{
		this._playerId = playerId;
		this.profileParams = pp;
		this._changeNameLogic = nameLogic;

		// Data stays null until the profile arrives; the window checks it and waits for
		// OnDataReady.
		data = profileParams.userProfiles.TryGetProfile (_playerId);
		if (data == null) {
			profileParams.userProfiles.GetProfile += OnPlayerProfileReceived;
			profileParams.userProfiles.RequestProfile (_playerId);
		}
	}

	public static void ShowPlayer(int playerId, ProfileParams pp)
	{
		var info = new PlayerProfileWindowInfo (playerId, pp, null);
		Singleton<WinManager>.instance.ShowWindow (info);
	}

	public static void ShowUser(ProfileParams pp)
	{
		// The rename logic is built from the user and the game's name-change settings.
		var info = new PlayerProfileWindowInfo (pp.user.playerData.id, pp, new PlayerProfileChangeNameLogic(pp.user, pp.gameData.settings.nameChangeSettings));
		Singleton<WinManager>.instance.ShowWindow (info);
	}

	public ProfileScreenData data { get; private set; }

	public bool changeNameAvailable {
		get {
			return _changeNameLogic != null && _changeNameLogic.changeNameAvailable;
		}
	}

	public bool lastNameChange {
		get {
			return _changeNameLogic != null && _changeNameLogic.lastNameChange;
		}
	}
	#region Poker Window Properties

	public override WindowType windowType
	{
		get { return PokerWindowType.Get(EWindowType.PlayerProfile); }
	}

	public override bool isUrgent
	{
		get { return true; }
	}
	protected override bool isSingle
	{
		get { return true; }
	}
	#endregion
	public event Action OnDataReady;

	public void OnUsersNameChange ()
	{
		profileParams.userProfiles.RemoveInfo (_playerId);
	}

	public void RemoveCachedProfileInfo()
	{
		profileParams.userProfiles.RemoveInfo(_playerId);
	}

	/// <summary>
	/// Removes the GetProfile handler for the case where the profile never arrived before the
	/// window was cleared.
	/// </summary>
	public void Dispose()
	{
		profileParams.userProfiles.GetProfile -= OnPlayerProfileReceived;
	}

	#region Private methods
	private void OnPlayerProfileReceived(ProfileScreenData psd)
	{
		// Answers for other ids are ignored, and the handler stays subscribed until this player's
		// profile arrives.
		if (psd.playerData.id == _playerId)
		{
			profileParams.userProfiles.GetProfile -= OnPlayerProfileReceived;

			data = psd;

			OnDataReady.Fire();
		}
	}
	#endregion
}
}
