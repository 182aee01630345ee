/*
 * Builds a UserSetAvatar command request carrying the avatar string fixed at construction.
 */
namespace CasualPoker.Dto.Request.Social
{
	public class UserSetAvatar : BaseRequestDto
	{
		public readonly string avatar;
		
		public UserSetAvatar(string avatar) : base(Model.CommandType.EServerCommand.UserSetAvatar)
		{
			this.avatar = avatar;
		}
	}
}
