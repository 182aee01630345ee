/*
 * Builds a UserJoinSocialGroup command request naming the social network in net.
 */
namespace CasualPoker.Dto.Request.Social
{
	public class JoinSocialGroup : BaseRequestDto
	{
		public readonly string net;

		public JoinSocialGroup(string net) : base(Model.CommandType.EServerCommand.UserJoinSocialGroup)
		{
			this.net = net;
		}
	}
}
