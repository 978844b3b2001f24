/*
 * Base class for lab instruments. Subclasses supply opening and closing, and TryOpenConnection
 * turns a ConnectionException from OpenConnection into a false result.
 */
using Jalvirio.WATSON.Validation;

namespace Jalvirio.WATSON
{
    public abstract class LabMeterBase : DeviceBase, ILabMeter
    {
        /// <summary>
        /// Starts false in the constructor, and nothing here changes it, so subclasses must keep it
        /// current.
        /// </summary>
        protected bool IsConnected;

        public abstract void OpenConnection();

        public bool TryOpenConnection()
        {
            try
            {
                OpenConnection();
            }
            catch (ConnectionException)
            {
                return false;
            }

            return true;
        }


        public abstract void CloseConnection();

        protected LabMeterBase(string id) : base(id)
        {
            IsConnected = false;
        }
    }
}
