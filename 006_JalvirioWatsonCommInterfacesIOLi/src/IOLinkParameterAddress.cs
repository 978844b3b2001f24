namespace Jalvirio.Watson.CommInterfaces.IOLink
{
    /// <summary>
    /// The address of an ISDU parameter: index and subindex.
    /// </summary>
    public readonly struct IOLinkParameterAddress
    {
        public IOLinkParameterAddress(ushort index, byte subIndex)
        {
            Index = index;
            SubIndex = subIndex;
        }

        public ushort Index { get; }
        public byte SubIndex { get; }

        public override string ToString() => $"Index={Index}, SubIndex={SubIndex}";
    }
}
