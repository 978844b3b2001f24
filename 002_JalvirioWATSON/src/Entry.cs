/*
 * Holds a name, a label and a 64-bit value; TypeMapper finds enum options by name and takes their
 * value.
 */
using Jalvirio.WATSON.Types;
using System;
using System.Numerics;

namespace Jalvirio.WATSON
{
    public struct Entry
    {
        public String name;
        public String label;
        public UInt64 value;

        public Entry(String name, String label, UInt64 value)
        {
            this.name = name;
            this.label = label;
            this.value = value;
        }
        /// <summary>
        /// The label is left out, so name "On" with value 1 gives "On-&gt;1".
        /// </summary>
        public override string ToString()
        {
            return name + "->" + this.value;
        }
    }
}
