/*
 * Describes switch modules by slot, each holding numbered matrices.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalvirio.WATSON
{
  public interface IMatrix
  {
    #region Data Model

    byte Number { get; }

    /// <summary>
    /// Each row number maps to a list of port and byte pairs; Columns has the same shape.
    /// </summary>
    Dictionary<byte, List<System.Tuple<IPort, byte>>> Rows { get; }

    Dictionary<byte, List<System.Tuple<IPort, byte>>> Columns { get; }

    #endregion
  }

  public interface IModule
  {
    #region Methods

    ReadOnlyCollection<IMatrix> Matrices { get; }

    byte Slot { get; }

    #endregion
  }
}
