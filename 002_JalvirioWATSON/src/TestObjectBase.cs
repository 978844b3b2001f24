/*
 * Base class for a device under test that stores an id plus Name, InternalName, FwVersion and
 * ObvofenBuildNumber strings, all taken from the constructor.
 */
using Jalvirio.WATSON.Validation;

namespace Jalvirio.WATSON
{
    public abstract class TestObjectBase : DeviceBase, ITestObject
    {
        /// <summary>
        /// Name is the only one of these that can be changed after construction.
        /// </summary>
        public string Name { get; set; }
        public string InternalName { get; }
        public string FwVersion { get; }
        public string ObvofenBuildNumber { get; }

        protected TestObjectBase(string id, string name, string internalName, string fwVersion, string obvofenBuildNumber) : base(id)
        {
            Name = name;
            InternalName = internalName;
            FwVersion = fwVersion;
            ObvofenBuildNumber = obvofenBuildNumber;
        }
    }
}
