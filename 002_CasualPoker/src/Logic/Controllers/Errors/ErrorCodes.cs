namespace CasualPoker.Logic.Controllers.Errors
{
   /// <summary>
   /// Numeric error codes sent by the server, separate from E_ErrorCode.
   /// </summary>
   public static class ErrorCodes
    {
        public const int CODE_BAD_WORD = 342;
        public const int CODE_MAINTENANCE = 100;
        /// <summary>
        /// The user is playing on another device.
        /// </summary>
        public const int CODE_OTHER_DEVICE = 101; //playing on another os device
    }
}
