using System;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// A parameter block addressed by Index and Instance. Its Parameters list holds every IParameter
  /// of the block.
  /// </summary>
  public interface IBlock
  {
    #region Data Model

    /// <summary>
    ///   The Name of the Block
    /// </summary>
    string Name { get; }

    /// <summary>
    ///   The Name-Prefix of the Block
    /// </summary>
    string Prefix { get; }

    /// <summary>
    ///   The index of the block
    /// </summary>
    ushort Index { get; }

    /// <summary>
    ///   The instance of the block
    /// </summary>
    byte Instance { get; }

    /// <summary>
    ///   The list with all parameters of the block
    /// </summary>
    List<IParameter> Parameters { get; }

    #endregion

    #region Methods

    /// <summary>
    /// When instance is omitted, it defaults to instance 0.
    /// </summary>
    IParameter GetParameterByName(string name, byte instance = 0);
    /// <summary>
    /// Looks up the parameter by its prefixed name (IParameter.NameWithPrefix) instead of its plain
    /// Name.
    /// </summary>
    IParameter GetParameterByNameWithPrefix(string nameWithPrefix, byte instance = 0);
    
    /// <summary>
    /// Looks up the parameter by its flat uint Address rather than by name.
    /// </summary>
    IParameter GetParameterByAddress(uint address);

    #endregion
  }
}
