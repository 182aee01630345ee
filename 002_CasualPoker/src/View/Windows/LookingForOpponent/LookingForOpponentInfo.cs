/*
 * Carries data and events between the matchmaking flow and the looking-for-opponent window.
 * Outside code supplies the opponent through SetOpponentData, which stores it and raises
 * OpponentFound. The window reports back through CallCancelCallback and CallOpponentShowComplete,
 * which raise CancelClick and OpponentShowComplete. User-based properties read the user's current
 * player data on each access.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Arenas;
using CasualPoker.Model.Battle;

namespace CasualPoker.View.Windows.LookingForOpponent
{
    public class LookingForOpponentInfo : BaseWindowInfo
    {
        private readonly IGameDataController _gameData;
        private readonly User _user;
        private readonly int _arenaId;
        
        public LookingForOpponentInfo(IGameDataController gd, User u, int arenaId)
        {
            _gameData = gd;
            _user = u;
            _arenaId = arenaId;
        }
		
        public FoundPlayerData opponent { get; private set; }
        
        public event Action OpponentFound;
        public event Action OpponentShowComplete;
        public event Action CancelClick;

        public PlayerData userData
        {
            get { return _user.playerData; }
        }

        public Arena arena
        {
            // Looked up by id on every read, so it reflects the game data at that moment rather
            // than at construction.
            get { return _gameData.GetArenaById(_arenaId); }
        }

        public int heroId
        {
            get { return _user.playerData.heroId; }
        }

        public override WindowType windowType
        {
            get { return PokerWindowType.Get(EWindowType.LookingForOpponent); }
        }
		
        public override bool isUrgent
        {
            get { return false; }
        }

        protected override bool isSingle
        {
            get { return true; }
        }

        public void CallCancelCallback()
        {
            CancelClick.Fire();
        }

        public void SetOpponentData(FoundPlayerData o)
        {
            // Stored before the event is raised so handlers can already read opponent; an opponent
            // set before the window shows is picked up by onShow instead.
            opponent = o;
            OpponentFound.Fire();
        }

        public void CallOpponentShowComplete()
        {
            OpponentShowComplete.Fire();
        }
    }
}
