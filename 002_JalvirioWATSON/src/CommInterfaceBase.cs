using Jalvirio.WATSON.Validation;
using System;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Common base for device communication interfaces; derived classes supply the connection and
    /// the raw parameter read and write, while polling is built here on top of them.
    /// </summary>
    public abstract class CommInterfaceBase : DeviceBase, ICommInterface
    {
        public abstract bool IsConnected { get; }

        public abstract void OpenConnection();

        /// <summary>
        /// Turns a ConnectionException from OpenConnection into a false return; any other exception
        /// still propagates to the caller.
        /// </summary>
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

        /// <summary>
        /// Returns true as soon as a read value matches, and false once the timeout measured from
        /// the start of the call has elapsed. The connection wait and both polling loops share that
        /// single deadline.
        /// </summary>
        public virtual bool Poll(IParameter parameter, object value, TimeSpan timeout, float tolerance = 0)
        {
            ThrowIf.Argument.IsNull(parameter, nameof(parameter));
            // A zero timeout is rejected, because the polling loops would never run and the call
            // would always return false.
            ThrowIf.Argument.IsNegativeOrZero(timeout, nameof(timeout));
            ThrowIf.Argument.IsNegative(tolerance, nameof(tolerance));

            // Local wall-clock time is used, so a clock change while waiting can shorten or
            // lengthen the effective wait.
            DateTime start = DateTime.Now;

            // wait until device is connected
            do
            {
                // The loop condition calls TryOpenConnection on every pass, and the do-while makes
                // at least one attempt even if the timeout has already passed.
                Logger.Info("Call: TryOpenConnection()");
            } while (!TryOpenConnection() && ((DateTime.Now - start) < timeout));
            // When the deadline expired before the connection opened, polling does not start.
            if (!IsConnected)
                return false;
            Logger.Info("Return: TryOpenConncetion(returned [True])");

            // use tolerance if parameter is float or double
            if (parameter.Type == ParameterTypes.Float || parameter.Type == ParameterTypes.Double || tolerance > 0)
            {
                // Comparison is absolute. With value 5.0 and tolerance 0.1, any read from 4.9 to
                // 5.1 matches.
                while ((DateTime.Now - start) < timeout)
                {
                    // poll parameter
                    Read(parameter);
                    Logger.Info("Poll: " + parameter.Value);
                    // Both sides are converted to float, so the expected value must be convertible
                    // to Single. A non-numeric value throws here.
                    if (Math.Abs(parameter.ValueAsFloat() - Convert.ToSingle(value)) <= tolerance)
                    {
                        // If this loop runs out of time without a match, the exact-match loop
                        // below finds the deadline already passed and false is returned.
                        return true;
                    }
                }
            }

            // otherwise don't use tolerance
            while ((DateTime.Now - start) < timeout)
            {
                // poll parameter
                Read(parameter);
                Logger.Info("Poll: " + parameter.Value);
                // The expected value is converted to the runtime type of the value just read, so
                // "3" matches an int 3. A null parameter value throws here.
                object objParsed = Convert.ChangeType(value, parameter.Value.GetType());
                // compare
                if (objParsed != null && objParsed.Equals(parameter.Value))
                    return true;
            }
            // Reached only when the deadline passes without a match.
            return false;
        }

        /// <summary>
        /// Read a parameter from a device.
        /// </summary>
        /// <param name="parameter">The parameter to read.</param>
        /// <returns>The value of the parameter.</returns>
        public abstract object Read(IParameter parameter);

        public abstract void Write(IParameter parameter);

        public abstract void Write(IParameter parameter, object value);

        /// <summary>
        /// Get the configuration object of the particular communication interface object.
        /// </summary>
        /// <returns>The configuration object</returns>
        public abstract IConfiguration GetConfiguration();

        /// <summary>
        /// Sets the settings of the configuration within the communication interface object.
        /// </summary>
        /// <param name="config">New configuration object</param>
        public abstract void SetConfiguration(IConfiguration config);

        /// <summary>
        /// The constructor for the implementation of the Model.Ifc.ICommInterface interface.
        /// </summary>
        /// <param name="id">The device IDs</param>
        protected CommInterfaceBase(string id) : base(id)
        {
        }
    }
}
