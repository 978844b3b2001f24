/*
 * Lists the codes a CDI Conducta logger reports. Three members reuse CDIRecorderErrorCodes members
 * by integer value, so casting between the two enums keeps their meaning. Two application codes at
 * 0x200 and 0x201 mark end of data and an empty queue.
 */
namespace BRALADOR.Common
{
    /// <summary>
    /// Provides error codes for CDI Conducta application.
    /// </summary>
    public enum CDIConductaLoggerErrorCodes
    {
        // Resource - common access
        EC_ResUninitialized = (int)CDIRecorderErrorCodes.EC_ResUninitialized,
        EC_AppReadError = (int)CDIRecorderErrorCodes.EC_AppReadError,
        EC_ResResourceBusy = (int)CDIRecorderErrorCodes.EC_ResResourceBusy,

        /// <summary>
        /// Application indicate end of data.
        /// Data buffer includes last system error in ParameterApplicationStorage.
        /// </summary>
        EC_AppNoMoreData = 0x200,
        /// <summary>
        /// Application indicate no new data (queue empty).
        /// Last error read (ParameterApplicationStorage) should be AppError
        /// </summary>
        EC_AppNoNewData = 0x201,
    }
}
