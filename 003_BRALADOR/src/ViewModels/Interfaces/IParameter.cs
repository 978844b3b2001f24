/*
 * Defines a device parameter whose value can be got and set as raw bytes and read back in typed
 * forms. The raw methods handle those bytes. The text box methods turn the current value into one
 * of the integer widths, float, double, string, packed string or byte array. Equality between
 * parameters is part of the contract.
 */
using System;

namespace BRALADOR.ViewModels.Interfaces
{
    /// <summary>
    /// Through IEquatable, EqualityComparer&lt;IParameter&gt;.Default, and so List.Contains,
    /// IndexOf and Remove on IParameter lists, call the implementer's Equals(IParameter) instead of
    /// comparing references.
    /// </summary>
    public interface IParameter : IEquatable<IParameter>
    {
        #region Methods

        #region Get/Set raw data

        byte[] GetByteValue();
        /// <summary>
        /// SetValue takes an untyped object, so turning it into bytes of the right type is left to
        /// the implementer. SetByteValue instead hands over raw bytes and is the counterpart of
        /// GetByteValue.
        /// </summary>
        void SetValue(object val);
        void SetByteValue(byte[] val);
        #endregion

        #region For textbox

        /// <summary>
        /// Converts and returns current Cntx parameter value as a byte.
        /// </summary>
        /// <returns>Current value of Cntx parameter.</returns>
        byte ValueAsByte();

        /// <summary>
        /// Converts and returns current Cntx parameter value as an unsigned short.
        /// </summary>
        /// <returns>Current value of Cntx parameter</returns>
        ushort ValueAsUInt16();

        /// <summary>
        /// Converts and returns current Cntx parameter value as an unsigned int.
        /// </summary>
        /// <returns>Current value of Cntx parameter</returns>
        uint ValueAsUInt32();

        /// <summary>
        /// Converts and returns current Cntx parameter value as a signed char.
        /// </summary>
        /// <returns>Current value of Cntx parameter</returns>
        sbyte ValueAsSByte();

        /// <summary>
        /// Converts and returns current Cntx parameter value as a short.
        /// </summary>
        /// <returns>Current value of Cntx parameter</returns>
        short ValueAsInt16();

        /// <summary>
        /// Converts and returns current Cntx parameter value as an int.
        /// </summary>
        /// <returns>Current value of Cntx parameter</returns>
        int ValueAsInt32();

        /// <summary>
        /// Converts and returns current Cntx parameter value as a float.
        /// </summary>
        /// <returns>Current value of Cntx parameter</returns>
        float ValueAsFloat();

        /// <summary>
        /// Converts and returns current Cntx parameter value as a double.
        /// </summary>
        /// <returns>Current value of Cntx parameter</returns>
        double ValueAsDouble();

        /// <summary>
        /// Converts and returns current Cntx parameter value as a string.
        /// </summary>
        /// <returns>Current value of Cntx parameter</returns>
        string ValueAsString();

        /// <summary>
        /// Converts and returns current Cntx parameter value as packed string (version 0x0200)
        /// </summary>
        /// <returns>Current value of Cntx parameter</returns>
        byte[] ValueAsPackedString();

        /// <summary>
        /// Converts and returns current Cntx parameter value as byte array.
        /// </summary>
        /// <returns>Current value of Cntx parameter</returns>
        byte[] ValueAsByteArray();
        #endregion
       #endregion
    }
}
