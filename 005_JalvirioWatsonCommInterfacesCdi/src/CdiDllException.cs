/*
 * Defines the exception that the native protocol wrapper throws when a load or a call fails.
 */
using System;

namespace Jalvirio.Watson.CommInterfaces.Cdi;

[Serializable]
public class CdiDllException : Exception
{
  public CdiDllException(string message)
    : base(message)
  {
  }

  public CdiDllException(string message, Exception inner)
    : base(message, inner)
  {
  }
}
