// Stand-in for System.Management.Instrumentation.InstanceNotFoundException, which .NET Framework has
// in System.Core and Mono 6.8 lacks: without it the Factory classes of 002 and 003 fail with a
// TypeLoadException under Mono. Compiled into those assemblies as an internal type, which wins over
// System.Core's there; callers outside see it by its name.
using System;

namespace System.Management.Instrumentation
{
    [Serializable]
    internal class InstanceNotFoundException : Exception
    {
        public InstanceNotFoundException()
        {
        }
    }
}
