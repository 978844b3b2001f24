namespace Jalvirio.WATSON
{
    /// <summary>
    /// Generic interface for a test object.
    /// </summary>
    public interface ITestObject : IDevice
    {
        string Name { get; set; }

        /// <summary>
        /// Kept apart from Name, which has a setter and so may be changed by the caller.
        /// </summary>
        string InternalName { get; }

        string FwVersion { get; }

        string ObvofenBuildNumber { get; }
    }
}
