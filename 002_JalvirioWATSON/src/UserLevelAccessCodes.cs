namespace Jalvirio.WATSON
{
    /// <summary>
    /// The user levels that a parameter's read and write access require, lowest first.
    /// </summary>
    public enum UserLevelAccessCodes
    {
        Always,
        EndUser,
        Service,
        Manufacturing,
        Development,
        Debug
    }
}
