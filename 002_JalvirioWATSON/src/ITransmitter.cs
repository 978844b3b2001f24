/*
 * Declares a transmitter test object that exposes its blocks, diagnostics and commands. Parameters
 * can be looked up by name and instance or by address, blocks by name, and ports by
 * TransmitterPortTypes.
 */
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Generic interface for a transmitter.
    /// </summary>
    public interface ITransmitter : ITestObject
    {
        List<IBlock> Blocks { get; }

        IDiagnostics Diagnostics { get; }

        List<ICommand> Commands { get; }

        IParameter GetParameterByName(string name, byte instance = 0);
        IParameter GetParameterByAddress(uint address);
        List<IParameter> GetAllParameters();
        IBlock GetBlockByName(string name);
        IPort GetPort(TransmitterPortTypes type);        
        List<IPort> GetPorts(TransmitterPortTypes type);
    }
}
