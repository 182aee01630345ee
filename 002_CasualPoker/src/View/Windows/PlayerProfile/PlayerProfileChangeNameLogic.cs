/*
 * Name-change limits for the profile window, comparing the user's number of changes with the
 * allowed maximum.
 */
using CasualPoker.Model;
using static CasualPoker.Model.SettingsData;

namespace CasualPoker.View.Windows.PlayerProfile
{
    public class PlayerProfileChangeNameLogic
    {
        private readonly User _user;
        private readonly NameChangeSettings _settings;

        public PlayerProfileChangeNameLogic(User u, NameChangeSettings s)
        {
            _user = u;
            _settings = s;
        }

        public bool changeNameAvailable
        {
            get { return _user.nameChangesCount < _settings.changesMax; }
        }

        public bool lastNameChange
        {
            // Example: changesMax 3 with 2 changes made gives both available and last; with 3
            // made, neither holds.
            get { return _settings.changesMax - _user.nameChangesCount == 1; }
        } 
    }
}
