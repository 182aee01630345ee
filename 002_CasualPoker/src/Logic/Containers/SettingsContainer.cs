/*
 * Keeps the settings object from the server's settings response, which the base class requests
 * with GetSettings.
 */
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Main;
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Logic.Containers
{
    /// <summary>
    /// The game's settings as the server sent them; null until they arrive.
    /// </summary>
    public class SettingsContainer : BaseDataContainer
    {
        public SettingsData settings { get; private set; }

        protected override EClientCommand command
        {
            get { return EClientCommand.AllSettings; }
        }

        protected override EServerCommand requestCommand
        {
            get { return EServerCommand.GetSettings; }
        }

        protected override bool StoreData(ResponseDto dto)
        {
            var settingsDto = dto as SettingsResponseDto;
            if (settingsDto == null)
            {
                // Other responses are ignored and leave settings unchanged.
                return false;
            }
            // Unlike the list containers, a null is stored as it is, so settings can stay null
            // even after isDataReady is true.
            settings = settingsDto.settings;
            return true;
        }
    }
}
