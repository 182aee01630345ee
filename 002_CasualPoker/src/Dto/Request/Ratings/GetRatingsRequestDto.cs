/*
 * Builds a GetRatings command request with a type and, through the second constructor, optional
 * data ids; otherwise data stays null.
 */
namespace CasualPoker.Dto.Request.Ratings
{
	public class GetRatingsRequestDto : BaseRequestDto
	{
		public readonly string type;
		public readonly string[] data;

		public GetRatingsRequestDto(string type) : base(Model.CommandType.EServerCommand.GetRatings)
		{
			this.type = type;
		}

		public GetRatingsRequestDto(string type, string[] dataIds) : this(type)
		{
			data = dataIds;
		}
	}
}
