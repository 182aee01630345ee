/*
 * Request whose payload is a free-form key/value dictionary. It is used where no dedicated DTO
 * class exists.
 */
using System.Collections.Generic;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request
{
    public class GenericRequestDto : BaseRequestDto
    {
        private Dictionary<string, object> _params;

        public GenericRequestDto(EServerCommand command) : base(command)
        {
            _params = new Dictionary<string, object>();
            // overrideJsonData and _params are the same dictionary, so values set later through
            // SetParam appear in the payload.
            overrideJsonData = _params;
        }

        /// <summary>
        /// A repeated key replaces the earlier value.
        /// </summary>
        public void SetParam(string key, object value)
        {
            _params[key] = value;
        }
    }
}
