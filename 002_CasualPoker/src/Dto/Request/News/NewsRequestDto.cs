/*
 * Builds a GetNews command request carrying the requested item limit.
 */
namespace CasualPoker.Dto.Request.News
{
	public class NewsRequestDto : BaseRequestDto
	{
		public int limit;

		public NewsRequestDto(int limit) : base(Model.CommandType.EServerCommand.GetNews)
		{
			this.limit = limit;
		}
	}
}
