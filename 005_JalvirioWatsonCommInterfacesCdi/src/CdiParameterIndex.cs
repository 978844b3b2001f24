namespace Jalvirio.Watson.CommInterfaces.Cdi;

/// <summary>
/// The long address of a CDI parameter: block, parameter, array index and instance.
/// </summary>
public readonly struct CdiParameterIndex
{
  public CdiParameterIndex(ushort blockId, ushort paramId, byte arrayId, byte instance)
  {
    BlockId = blockId;
    ParamId = paramId;
    ArrayId = arrayId;
    Instance = instance;
  }

  public ushort BlockId { get; }
  public ushort ParamId { get; }
  public byte ArrayId { get; }
  public byte Instance { get; }

  public override string ToString() => $"Block={BlockId}, Param={ParamId}, Array={ArrayId}, Instance={Instance}";
}

/// <summary>
/// The short, 16-bit address of a CDI parameter.
/// </summary>
public readonly struct CdiParameterIndexShort
{
  public CdiParameterIndexShort(ushort pid)
  {
    Pid = pid;
  }

  public ushort Pid { get; }

  public override string ToString() => $"Pid=0x{Pid:X4}";
}
