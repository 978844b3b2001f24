/*
 * Decodes a sixteen-byte IO-Link direct parameter page into typed fields in a single constructor
 * pass. Single bytes go to the CycleTime, MSequenceCapability, RevisionId and ProcessDataStructure
 * decoders or are cast to command enums. Multi-byte identifiers are assembled with the most
 * significant byte first.
 */
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
    /// <summary>
    ///     Represents an IO-Link Direct Parameter Page 1. It provides process data and other relevant
    ///     information to the master to establish a communication.
    /// </summary>
    public struct DirectParameterPage1
    {
        /// <summary>
        /// The list must hold at least sixteen bytes; a shorter one throws at the first missing
        /// index.
        /// </summary>
        public DirectParameterPage1(IReadOnlyList<byte> page)
        {
            // The byte is cast directly, with no check that the enum defines that value.
            MasterCommand = (IOLinkMasterCommand) page[0];
            MasterCycleTime = new CycleTime(page[1]);
            MinCycleTime = new CycleTime(page[2]);
            MSequenceCapability = new MSequenceCapability(page[3]);
            RevisionID = new RevisionId(page[4]);
            ProcessDataStructureIn = new ProcessDataStructure(page[5]);
            ProcessDataStructureOut = new ProcessDataStructure(page[6]);
            // Two bytes, high byte first: 0x01 then 0x02 give 0x0102, or 258.
            VendorId = (ushort)((page[7] << 8) | page[8]);
            // Three bytes form a 24-bit id: 0x01, 0x02, 0x03 give 0x010203, or 66051.
            DeviceId = (page[9] << 16) | (page[10] << 8) | page[11];
            FunctionId = (ushort) ((page[12] << 8) | page[13]);
            Reserved = page[14];
            SystemCommand = (IOLinkSystemCommand) page[15];
        }

        public IOLinkMasterCommand MasterCommand { get; }

        public CycleTime MasterCycleTime { get; }

        public CycleTime MinCycleTime { get; }

        public MSequenceCapability MSequenceCapability { get; }

        public RevisionId RevisionID { get; }

        public ProcessDataStructure ProcessDataStructureIn { get; }

        public ProcessDataStructure ProcessDataStructureOut { get; }

        public ushort VendorId { get; }

        public int DeviceId { get; }

        public ushort FunctionId { get; }

        public byte Reserved { get; }

        public IOLinkSystemCommand SystemCommand { get; }
    }
}
