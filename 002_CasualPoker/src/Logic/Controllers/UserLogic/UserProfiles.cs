/*
 * Caches other users' profile screens by player id. RequestProfile asks the server. HandleResponse
 * stores each reply under the id found in its player data and raises GetProfile. TryGetProfile
 * returns the cached entry, and RemoveInfo drops it.
 */
namespace CasualPoker.Logic.Controllers.UserLogic
{
	using System;
	using System.Collections.Generic;
	using CasualPoker.Dto.Request.Main;
	using CasualPoker.Dto.Response;
	using CasualPoker.Dto.Response.Main;
	using CasualPoker.Model;

	public class UserProfiles : IUserProfiles
	{
		private readonly ICommandDispatcher _dispatcher;
		private Dictionary<int, ProfileScreenData> _profiles;

		public UserProfiles(ICommandDispatcher cd)
		{
			_profiles = new Dictionary<int, ProfileScreenData>();
			_dispatcher = cd;
			_dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.UserProfileById,
				HandleResponse);
		}

		public event Action<ProfileScreenData> GetProfile;

		public ProfileScreenData TryGetProfile(int id)
		{
			// An unknown id leaves result null, so callers get null rather than an exception.
			_profiles.TryGetValue(id, out var result);
			return result;
		}

		public void RequestProfile(int id)
		{
			_dispatcher.SendCommand(new GetUserProfileByIdRequestDto(id));
		}

		public void RemoveInfo(int id)
		{
			_profiles.Remove(id);
		}

		private void HandleResponse(ResponseDto dto)
		{
			var setProfileDto = dto as GetUserProfileByIdResponseDto;
			// A new reply for an id already cached overwrites the earlier entry.
			_profiles[setProfileDto.screenData.playerData.id] = setProfileDto.screenData;
			GetProfile.Fire(setProfileDto.screenData);
		}
	}
}
