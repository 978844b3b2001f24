using System;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// Parameter of a CDI block
  /// Please note: implementation uses IEquatable for ordering and checking equality
  /// </summary>
  public interface IParameter : IEquatable<IParameter>
  {
    #region Data Model

    /// <summary>
    ///   The Name of the parameter
    /// </summary>
    string Name { get; }

    /// <summary>
    /// The Name-Prefix of the block
    /// </summary>
    string NameWithPrefix { get; }

    /// <summary>
    /// Paramter Type @see ParameterTypes
    /// </summary>
    ParameterTypes Type { get; }

    /// <summary>
    ///   The Index of the block
    /// </summary>
    ushort BlockIndex { get; }

    /// <summary>
    ///   The Index of the parameter
    /// </summary>
    ushort ParameterIndex { get; }

    /// <summary>
    ///   The ArrayIndex of the parameter
    /// </summary>
    byte ArrayIndex { get; }

    /// <summary>
    ///   The Instance of the parameter
    /// </summary>
    byte Instance { get; }

    /// <summary>
    /// The Size of the parater (in byte)
    /// </summary>
    byte Size { get; }

    /// <summary>
    ///   The Address of the parameter
    /// </summary>
    uint Address { get; }

    /// <summary>
    /// Returns a generic type object which can later be accessed by native C characters
    /// </summary>
    object Value { get; }

    object MinValue { get; }

    object MaxValue { get; }

    /// <summary>
    ///   The SW-Default value of the parameter
    /// </summary>
    object SwDefault { get; }

    /// <summary>
    ///   The SIL-Default value of the parameter
    /// </summary>
    object SilDefault { get; }

    /// <summary>
    /// false if the parameter does not affect the config change counter
    /// //when setting, requires read before to set correct config change counter
    /// </summary>
    bool AffectsConfigChangeCounter { get; }

    /// <summary>
    /// Safety relevance string
    /// </summary>
    string SafetyRelevance { get; }

    /// <summary>
    /// When does updated take effect on this parameter? (OnWrite, OnReboot etc.)
    /// </summary>
    UpdateBehavior UpdateBehavior { get; }

    /// <summary>
    /// Label (validation specific)
    /// </summary>
    string Label { get; }

    /// <summary>
    /// Describes if the parameter is write-protected, due to which mechanism
    /// </summary>
    WriteProtectionLocks WriteProtectionLocks { get; }

    /// <summary>
    /// Describes the applicable reset level for the parameter  
    /// </summary>
    ResetLevels ResetLevels { get; }

    /// <summary>
    /// Contains further specifities, e.g. custom commands used for reading and writing the values of this parameter
    /// </summary>
    Dictionary<string, string> FieldbusSpecifics { get; }

    /// <summary>
    /// The lowest level required read access level
    /// </summary>
    UserLevelAccessCodes ReadAccessLevel { get; }

    /// <summary>
    /// The lowest level required write access level
    /// </summary>
    UserLevelAccessCodes WriteAccessLevel { get; }

    /// <summary>
    /// Contains the stored content of the parameter
    /// </summary>
    List<Entry> EnumList { get; }

    /// <summary>
    /// Reads out the Value property of the the parameter as raw byte[]
    /// </summary>
    byte[] GetByteValue();

    /// <summary>
    /// Changes the Value store within this IParameter.
    /// WARNING: This method performs no check on the given value, it may be outside the specified
    /// range and up to five digits and decimals!
    /// </summary>
    /// <param name="val">New native C# object which shall be copied into the Value property</param>
    void SetValue( object val );

    /// <summary>
    /// Changes the Value store within this IParameter based upon an raw byte[].
    /// WARNING: This method performs no check on the given value, it may be outside the specified
    /// range and up to five digits and decimals!
    /// </summary>
    /// <param name="val">New native byte[] which shall be copied into the Value property</param>
    void SetByteValue( byte[] val );

    /// <summary>
    /// Handles the correct data conversion based on the EIP primitive data type and saves the
    /// value into the internal value property.
    /// After this method call the value may be outside the specified range.
    /// </summary>
    void ChangeValue();

    /// <summary>
    /// Creates an 8-bit primitive array buffer using a byte[X] data type/
    /// </summary>
    /// <returns>An unsigned 8-Bit array</returns>
    byte ValueAsByte();

    /// <summary>
    /// Creates an 16-bit primitive array buffer using either a byte[X] or uint16[X] data type.
    /// The returned value depends upon the internal primitive C datatype.
    /// </summary>
    /// <returns>An unsigned 16-Bit array</returns>
    ushort ValueAsUInt16();

    /// <summary>
    /// Creates an 32-bit primitive array buffer using either a byte[X] or a uint32[X] data type.
    /// The returned value depends upon the internal primitive C datatype.
    /// </summary>
    /// <returns>An unsigned 16-Bit array</returns>
    uint ValueAsUInt32();

    /// <summary>
    /// Creates an 8-bit primitive array buffer using a byte[X] data type/
    /// </summary>
    /// <returns>An signed 8-Bit array</returns>
    sbyte ValueAsSByte();

    /// <summary>
    /// Creates an 16-bit primitive array buffer using either a byte[X] or uint16[X] data type.
    /// The returned value depends upon the internal primitive C datatype.
    /// </summary>
    /// <returns>An signed 16-Bit array</returns>
    short ValueAsInt16();

    /// <summary>
    /// Creates an 32-bit primitive array buffer using either a byte[X] or a uint32[X] data type.
    /// The returned value depends upon the internal primitive C datatype.
    /// </summary>
    /// <returns>An signed 16-Bit array</returns>
    int ValueAsInt32();

    /// <summary>
    /// Creates an float based upon the internal primitive C datatype.
    /// </summary>
    /// <returns>Single precision floating-point number</returns>
    float ValueAsFloat();

    /// <summary>
    /// Creates an double based upon the internal primitive C datatype.
    /// </summary>
    /// <returns>double precision floating-point number</returns>
    double ValueAsDouble();

    /// <summary>
    /// Copies the internal string value based upon the primitive C char[] type into a native System.String.
    /// </summary>
    string ValueAsString();

    /// <summary>
    /// As opposed to the 'normal' string a 'packed' string just uses 6bit per char instead of the 8bit unpacked strings.
    /// </summary>
    byte[] ValueAsPackedString();

    /// <summary>
    /// Makes a deep copy of the actual object buffer.
    /// </summary>
    byte[] ValueAsByteArray();

    /// <summary>
    /// Makes a deep copy of the actual object buffer.
    /// </summary>
    uint[] ValueAsUInt32Array();

    /// <summary>
    /// Copy the internal value to a list of native uint value. This method
    /// is useful for bitenumerations.
    /// </summary>
    Entry ValueAsEnumEntry();

    /// <summary>
    /// Copy the internal value to a list of native uint value. This method
    /// is useful for bitenumerations.
    /// </summary>
    List<Entry> ValueAsBitEnum();
    #endregion
  }
}
