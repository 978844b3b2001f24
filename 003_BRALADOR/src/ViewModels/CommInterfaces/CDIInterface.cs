namespace BRALADOR.ViewModels.CommInterfaces
{
    /// <summary>
    /// The CDI interface as a configuration names it: its full name is the Type (and Prefix) of a
    /// CDI configuration, from which CDIInterfaceConfigurationViewModel is found again.
    /// </summary>
    public static class CDIInterface
    {
    }
}
