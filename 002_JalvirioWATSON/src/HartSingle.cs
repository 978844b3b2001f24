/*
 * Wraps four bytes that hold a HART floating-point field and converts them to and from a .NET
 * float. The float constructor reverses BitConverter's output, which on a little-endian machine
 * puts the most significant byte first, and substitutes the NaN pattern for any NaN. The byte
 * constructor keeps the caller's array as given. The Is* checks compare against the NaN,
 * PositiveInfinity and NegativeInfinity patterns byte for byte. Equality, hashing and ToString all
 * work on the byte array, so two values are equal only when every byte matches.
 */
using System;
using System.Globalization;
using System.Linq;
using Jalvirio.WATSON.Validation;

namespace Jalvirio.WATSON
{
    /// <summary>
    ///     Represents a HART single type.
    /// </summary>
    public struct HartSingle : IEquatable<HartSingle>
    {
        /// <summary>
        ///     The smallest possible value of a HartSingle.
        /// </summary>
        public const float MinValue = (float)-3.40E+38;

        /// <summary>
        ///     The largest possible value of a HartSingle.
        /// </summary>
        public const float MaxValue = (float)3.40E+38;

        /// <summary>
        ///     Represents the HART NaN field value.
        /// </summary>
        public static byte[] NaN { get; } = { 0x7F, 0xA0, 0x00, 0x00 };

        /// <summary>
        ///     Represents the HART Positive Infinity field value.
        /// </summary>
        public static byte[] PositiveInfinity { get; } = { 0x7F, 0x80, 0x00, 0x00 };

        /// <summary>
        ///     Represents the HART Negative Infinity field value.
        /// </summary>
        public static byte[] NegativeInfinity { get; } = { 0xFF, 0x80, 0x00, 0x00 };

        /// <summary>
        ///     Constructs an <see cref="HartSingle"/> using a collection of bytes.
        /// </summary>
        /// <param name="value">A collection of 4 bytes representing a HART single float value.</param>
        /// <exception cref="ArgumentNullException" />
        /// <exception cref="ArgumentException" />
        public HartSingle(byte[] value)
        {
            // ThrowIf.Argument.HasCount checks the array against a count of 4 before anything is
            // stored.
            ThrowIf.Argument.HasCount(value, 4, nameof(value));
            // The array is stored by reference, not copied, so later changes the caller makes to
            // it show through Value.
            Value = value;
        }

        /// <summary>
        ///     Constructs an <see cref="HartSingle"/> using a float value.
        /// </summary>
        /// <param name="value">Standard C# float value.</param>
        /// <exception cref="ArgumentNullException" />
        /// <exception cref="ArgumentException" />
        /// <exception cref="ArgumentOutOfRangeException">
        ///     is raised when provided value is lower than <see cref="MinValue"/> or higher than <see cref="MaxValue"/>.
        /// </exception>
        public HartSingle(float value) : this(BitConverter.GetBytes(value).Reverse().ToArray())
        {
            ThrowIf.Argument.IsLessThan(value, MinValue, nameof(value));
            ThrowIf.Argument.IsGreaterThan(value, MaxValue, nameof(value));

            // Any NaN input is replaced with the NaN pattern, so every NaN float produces the same
            // bytes and IsNaN recognises it.
            if (float.IsNaN(value)) Value = NaN;
        }

        /// <summary>
        ///     Gets a collection of bytes representing the HART Single value.
        /// </summary>
        public byte[] Value { get; }

        /// <summary>
        ///     Indicates whether a HART value is a NaN.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is NaN, otherwise false.</returns>
        public static bool IsNaN(HartSingle value)
        {
            // Compares byte by byte, so a NaN stored with any other bit pattern, for example
            // through the byte constructor, is not recognised.
            return NaN.SequenceEqual(value.Value);
        }

        /// <summary>
        ///     Indicates whether a HART value is a NaN.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is NaN, otherwise false.</returns>
        public static bool IsNaN(byte[] value)
        {
            // Goes through the constructor, so an array that fails the length check throws instead
            // of returning false.
            return IsNaN(new HartSingle(value));
        }

        /// <summary>
        ///     Indicates whether a HART value is a NaN.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is NaN, otherwise false.</returns>
        public static bool IsNaN(float value)
        {
            // True for any NaN float, because the float constructor stores the NaN pattern for it.
            return IsNaN(new HartSingle(value));
        }

        /// <summary>
        ///     Indicates whether a HART value is a Negative Infinity.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is Negative Infinity, otherwise false.</returns>
        public static bool IsNegativeInfinity(HartSingle value)
        {
            return NegativeInfinity.SequenceEqual(value.Value);
        }

        /// <summary>
        ///     Indicates whether a HART value is a Negative Infinity.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is Negative Infinity, otherwise false.</returns>
        public static bool IsNegativeInfinity(byte[] value)
        {
            return IsNegativeInfinity(new HartSingle(value));
        }

        /// <summary>
        ///     Indicates whether a HART value is a Negative Infinity.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is Negative Infinity, otherwise false.</returns>
        public static bool IsNegativeInfinity(float value)
        {
            return IsNegativeInfinity(new HartSingle(value));
        }

        /// <summary>
        ///     Indicates whether a HART value is a Positive Infinity.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is Positive Infinity, otherwise false.</returns>
        public static bool IsPositiveInfinity(HartSingle value)
        {
            return PositiveInfinity.SequenceEqual(value.Value);
        }

        /// <summary>
        ///     Indicates whether a HART value is a Positive Infinity.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is Positive Infinity, otherwise false.</returns>
        public static bool IsPositiveInfinity(byte[] value)
        {
            return IsPositiveInfinity(new HartSingle(value));
        }

        /// <summary>
        ///     Indicates whether a HART value is a Positive Infinity.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is Positive Infinity, otherwise false.</returns>
        public static bool IsPositiveInfinity(float value)
        {
            return IsPositiveInfinity(new HartSingle(value));
        }

        /// <summary>
        ///     Indicates whether a HART value is an Infinity.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is Infinity, otherwise false.</returns>
        public static bool IsInfinity(HartSingle value)
        {
            // True for either infinity pattern; the NaN pattern counts as neither.
            return IsNegativeInfinity(value) || IsPositiveInfinity(value);
        }

        /// <summary>
        ///     Indicates whether a HART value is an Infinity.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is Infinity, otherwise false.</returns>
        public static bool IsInfinity(byte[] value)
        {
            return IsInfinity(new HartSingle(value));
        }

        /// <summary>
        ///     Indicates whether a HART value is an Infinity.
        /// </summary>
        /// <param name="value">The provided HART Value.</param>
        /// <returns>true if the provided HART value is Infinity, otherwise false.</returns>
        public static bool IsInfinity(float value)
        {
            return IsInfinity(new HartSingle(value));
        }

        /// <summary>
        /// Indicates whether all the bytes of the current HART single value are the same as the specified other HART single value.
        /// </summary>
        /// <param name="other">The HART single value to compare with.</param>
        public bool Equals(HartSingle other)
        {
            // Both Value arrays must be non-null, which holds for any instance made through a
            // constructor; SequenceEqual compares the lengths and each byte in order.
            return Value.SequenceEqual(other.Value);
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            // A boxed value of another type, such as a float, is never equal, even when it carries
            // the same number.
            return obj.GetType() == GetType() && Equals((HartSingle)obj);
        }

        /// <summary>
        /// The computed hash code of the HART single value object instance.
        /// </summary>
        public override int GetHashCode()
        {
            // A default(HartSingle) has no array, so it hashes to 0 instead of throwing.
            if (Value == null) return 0;
            unchecked
            {
                var hash = 17;
                // Combines the bytes in order, so equal arrays give equal hashes, matching Equals;
                // unchecked lets the multiplication wrap. For bytes 0, 0, 0, 1 the hash goes 17,
                // 527, 16337, 506447, then 15699858.
                foreach (var b in Value) hash = hash * 31 + b;
                return hash;
            }
        }

        /// <summary>
        /// Converts the value of the current HART single value object to decimal string representation.
        /// </summary>
        /// <exception cref="FormatException">The value is not represented in the culture's standard.</exception>
        public override string ToString()
        {
            // The special patterns are checked before any float conversion. NaN is shown as hex
            // bytes: BitConverter gives "01-02-03-04" for bytes 1 to 4, and the replacement turns
            // that into "0x01 0x02 0x03 0x04".
            if (IsNaN(Value))
                return $"0x{BitConverter.ToString(Value).Replace("-", " 0x")}";
            if (IsNegativeInfinity(Value))
                return float.NegativeInfinity.ToString(CultureInfo.InvariantCulture);
            if (IsPositiveInfinity(Value))
                return float.PositiveInfinity.ToString(CultureInfo.InvariantCulture);

            // Reverses the stored order back for BitConverter and formats with the invariant
            // culture, so the decimal separator is always a dot; bytes 3F 80 00 00 print as 1.
            return BitConverter.ToSingle(Value.Reverse().ToArray(), 0).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Indicates whether both side operands have the same value or not.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// true if the value of left is the same as the value of right; otherwise, false.
        /// </returns>
        public static bool operator ==(HartSingle left, HartSingle right)
        {
            // Delegates to Equals(HartSingle), so the operators compare byte content.
            return left.Equals(right);
        }

        /// <summary>
        /// Indicates whether both side operands have different values or not.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// true if the value of left is different from the value of right; otherwise, false.
        /// </returns>
        public static bool operator !=(HartSingle left, HartSingle right)
        {
            return !left.Equals(right);
        }
    }
}
