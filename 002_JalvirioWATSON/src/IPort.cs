/*
 * A device port's type, instance and channel count; MapPortType parses type strings.
 */
namespace Jalvirio.WATSON
{
  public interface IPort
  {
    PortType Type { get; }

    byte Instance { get; }

    byte Channels { get; }

    PortType MapPortType(string type);
  }
}
