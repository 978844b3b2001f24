using System;

namespace Jalvirio.Watson.CommInterfaces.Cdi;

/// <summary>
/// A CDI read or write that failed: in the DLL (InnerException) or in the device (Response).
/// </summary>
[Serializable]
public class CdiInterfaceException : CommInterfaceException
{
  public CdiInterfaceException(string message, Exception inner) : base(message, inner)
  {
  }

  public CdiInterfaceException(string message, CdiCommandResponse response) : base(message)
  {
    Response = response;
  }

  public CdiCommandResponse? Response { get; }
}
