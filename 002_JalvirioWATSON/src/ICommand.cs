using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// Describes a fieldbus command by Id and Protocol, with its parameter list and read, write and
  /// standard flags.
  /// </summary>
  public interface ICommand
  {
    /// <summary>
    /// This parameter contains the communication commands id, e.g. Read_Standard_Variables
    /// </summary>
    string Id { get; }

    /// <summary>
    /// This parameter contains the associated communication protocol,
    /// e.g. cdi, hart, etc.
    /// </summary>
    string Protocol { get; }

    /// <summary>
    /// List of command parameters
    /// </summary>
    List<IParameter> Parameters { get; }

    /// <summary>
    /// this parameter identifies, if the command is read-onlys
    /// </summary>
    bool IsReadCommand { get; }

    /// <summary>
    /// this parameter identifies, if the command is write-only
    /// </summary>
    bool IsWriteCommand { get; }

    /// <summary>
    /// this parameter identifies, if the command is standard-command
    /// </summary>
    bool IsStandardCommand { get; }
  }
}
