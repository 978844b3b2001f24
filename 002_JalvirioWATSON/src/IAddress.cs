using System;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// Address to communication stack, e.g. the CDI address
  /// is where the data is located at specified communication
  /// stack
  /// </summary>
  public interface IAddress : ICloneable
  {
    /// <summary>
    /// This parameter contains the associated communication protocol,
    /// e.g. cdi, hart, etc.
    /// </summary>
    string Protocol { get; }
    
    /// <summary>
    ///This parameter is the communication stack specific address @see Protocol
    ///only valid if the array has elements otherwise Address is not valid
    ///before adding to an array
    /// </summary>
    uint[] Value { get; }
  }
}
