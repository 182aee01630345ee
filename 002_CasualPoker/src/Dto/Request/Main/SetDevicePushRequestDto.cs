/*
 * Registers a push notification token for a device. The snake_case field names become the JSON
 * keys, so renaming them changes the payload.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Main
{
    public class SetDevicePushRequestDto : BaseRequestDto
    {
        public readonly string device_id;
        public readonly string device_notify;

        public SetDevicePushRequestDto(string deviceId, string deviceNotify) : base(EServerCommand.UserSetDevicePush)
        {
            device_id = deviceId;
            device_notify = deviceNotify;
        }
    }
}
