/*
 * Proxy command that always has type EProxyCommand.Emoji and carries the chosen E_EmojiType.
 */
namespace CasualPoker.Model.Battle.Proxy
{
	public class EmojiProxyCommand : BaseProxyCommand
	{
		public enum E_EmojiType
		{
			/// <summary>
			/// As the first member, it is the default value of an unset emoji type.
			/// </summary>
			Undefined,
			Cry,
			Rage,
			Anguish,
			Laughing,
			Wink,
			Wave
		}

		public readonly E_EmojiType emojiType;

		public EmojiProxyCommand(E_EmojiType emojiType) : base(EProxyCommand.Emoji)
		{
			this.emojiType = emojiType;
		}
	}
}
