using System;
using System.Collections.Generic;

namespace Jalvirio.WATSON.Validation
{
    /// <summary>
    /// Argument checks: ThrowIf.Argument.IsNull(value, nameof(value)) and the like throw the matching
    /// argument exception when the check holds.
    /// </summary>
    public static class ThrowIf
    {
        public static ArgumentChecks Argument { get; } = new ArgumentChecks();
    }

    public sealed class ArgumentChecks
    {
        public void IsNull(object value, string name)
        {
            if (value == null)
                throw new ArgumentNullException(name);
        }

        public void IsNegative(double value, string name)
        {
            if (value < 0)
                throw new ArgumentOutOfRangeException(name, value, "The value must not be negative.");
        }

        public void IsNegativeOrZero(TimeSpan value, string name)
        {
            if (value <= TimeSpan.Zero)
                throw new ArgumentOutOfRangeException(name, value, "The value must be greater than zero.");
        }

        /// <summary>
        /// Throws when value is below limit; NaN is below no limit.
        /// </summary>
        public void IsLessThan(double value, double limit, string name, string message = null)
        {
            if (value < limit)
                throw new ArgumentOutOfRangeException(name, value, message ?? $"The value must not be less than {limit}.");
        }

        /// <summary>
        /// Throws when value is above limit; NaN is above no limit.
        /// </summary>
        public void IsGreaterThan(double value, double limit, string name, string message = null)
        {
            if (value > limit)
                throw new ArgumentOutOfRangeException(name, value, message ?? $"The value must not be greater than {limit}.");
        }

        /// <summary>
        /// Throws unless the collection holds exactly count items.
        /// </summary>
        public void HasCount<T>(ICollection<T> value, int count, string name)
        {
            IsNull(value, name);
            if (value.Count != count)
                throw new ArgumentException($"The collection must hold {count} items, not {value.Count}.", name);
        }
    }
}
