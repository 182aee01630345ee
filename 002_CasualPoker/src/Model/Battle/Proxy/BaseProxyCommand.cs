/*
 * Base command carrying only its EProxyCommand type, which is fixed at construction.
 */
namespace CasualPoker.Model.Battle.Proxy
{
	public class BaseProxyCommand
	{
		public readonly EProxyCommand commandType;

		public BaseProxyCommand(EProxyCommand commandType)
		{
			this.commandType = commandType;
		}
	}
}
