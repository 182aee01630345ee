/*
 * Builds a UserLoginBySocial command request; its five read-only fields are each set once from the
 * matching constructor argument.
 */
namespace CasualPoker.Dto.Request.Social
{
	public class LoginBySocial : BaseRequestDto
	{
		public readonly string net;
		public readonly string id;
		public readonly string token;
		public readonly int id_user;
		public readonly string avatar;

		public LoginBySocial(string net, string id, string token, int id_user, string avatar) : base(Model.CommandType.EServerCommand.UserLoginBySocial)
		{
			this.net = net;
			this.id = id;
			this.token = token;
			this.id_user = id_user;
			this.avatar = avatar;
		}
	}
}
