namespace CasualPoker.View.Windows
{
	/// <summary>
	/// The game's window types. PokerWindowType turns each value into a WindowType whose priority
	/// is the value itself, and the window queue shows lower priorities first: errors and waiting
	/// come before the flow of the game, which comes before information windows.
	/// Tutorial configs name these values as text, so the names must stay as they are.
	/// </summary>
	public enum EWindowType
	{
		Undefined = 0,

		// errors and blocking waits
		ErrorWindow = 100,
		WaitWindow = 110,
		SocialConflict = 120,
		EnterName = 130,

		// the flow of a battle
		LookingForOpponent = 200,
		BattleIncomingRequest = 210,
		BattleWaiting = 220,
		BattleRequestDeclinedByOpp = 230,
		ClanBattleRequest = 240,
		Victory = 250,

		// results and rewards
		LeagueFinishing = 300,
		LeagueChange = 310,
		CapsuleBonus = 320,
		PurchaseBonus = 330,
		AbilityOpenBonus = 340,
		QuestProgress = 350,
		BankCardOffer = 360,
		RateUs = 370,

		// information and menus
		InfoWindow = 400,
		CapsuleInfo = 410,
		AbilityCardInfo = 420,
		AllAbilities = 430,
		PlayerProfile = 440,
		LeagueInfos = 450,
		LeagueRating = 460,
		ClanProfile = 470,
		ClanEdit = 480,
		ClanIconChoose = 490,
		FriendsInvite = 500,
		Settings = 510
	}
}
