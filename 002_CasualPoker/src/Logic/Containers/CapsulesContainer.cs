/*
 * Keeps the capsule types from the server's all-capsules response and finds them by id; the array
 * itself is not exposed, so GetCapsuleById is the only way to read it. The base class sends
 * GetAllCapsules and hands responses to StoreData.
 */
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Capsules;
using CasualPoker.Model.Capsules;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Logic.Containers
{
    /// <summary>
    /// The capsule types of the game. Empty until the server's list arrives.
    /// </summary>
    public class CapsulesContainer : BaseDataContainer
    {
        private CapsuleType[] _capsules = new CapsuleType[0];

        protected override EClientCommand command
        {
            get { return EClientCommand.AllCapsules; }
        }

        protected override EServerCommand requestCommand
        {
            get { return EServerCommand.GetAllCapsules; }
        }

        /// <summary>
        /// Null when no capsule type has this id.
        /// </summary>
        public CapsuleType GetCapsuleById(int id)
        {
            foreach (var capsule in _capsules)
            {
                if (capsule.id == id)
                {
                    return capsule;
                }
            }
            return null;
        }

        protected override bool StoreData(ResponseDto dto)
        {
            // Any other response type returns false, so the base class neither marks the data
            // ready nor raises OnDataReady.
            var capsulesDto = dto as GetCapsuleTypesResponseDto;
            if (capsulesDto == null)
            {
                return false;
            }
            // A missing array becomes an empty one, so lookups still run and return null.
            _capsules = capsulesDto.capsules ?? new CapsuleType[0];
            return true;
        }
    }
}
