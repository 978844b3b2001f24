/*
 * Byte values follow declaration order from Resistance at 0 to Cu100Oiml at 29. Adding a member
 * mid-list renumbers every later one.
 */
namespace Jalvirio.WATSON
{
    public enum RtdScales : byte
    {
        /// <summary>
        /// Resistance is 0, which makes it the default value of an unset RtdScales.
        /// </summary>
        Resistance,

        Pt10Iec751Ipts68,
        Pt100Iec751Ipts68,
        Pt200Iec751Ipts68,
        Pt500Iec751Ipts68,
        Pt1000Iec751Ipts68,
        Pt10Iec751Its90,
        Pt100Iec751Its90,
        Pt200Iec751Its90,
        Pt500Iec751Its90,
        Pt1000Iec751Its90,
        Pt10USJis,
        Pt100USJis,
        Pt200USJis,
        Pt500USJis,
        Pt1000USJis,
        Pt100Oiml,
        Pt1000Oiml,
        Pt100USLab,
        Pt100US,
        Pt100Sama,
        Pt50Gost6651,
        Pt100Gost6651,
        Ni10Din43760,
        Ni100Din43760,
        Ni120Din43760,
        Ni1000Din43760,
        Ni5000Din43760,
        Cu10Oiml,
        Cu100Oiml,
    }
}
