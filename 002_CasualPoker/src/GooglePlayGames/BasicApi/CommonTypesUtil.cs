namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Common types utilities.
    /// </summary>
    public class CommonTypesUtil
    {
        /// <summary>
        /// Determines if the passed status represents a successful
        /// response from a particular API call.
        /// </summary>
        /// <returns><c>true</c>, if status represents success, <c>false</c> otherwise.</returns>
        /// <param name="status">Status to check.</param>
        public static bool StatusIsSuccess (ResponseStatus status)
        {
            // Only positive codes count as success. Zero and negative values are failures.
            return status > 0;
        }

    }
}
