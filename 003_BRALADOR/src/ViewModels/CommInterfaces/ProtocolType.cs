/*
 * Enumerates three protocols, Cdi, Hart and IoLink, with implicit values 0, 1 and 2.
 */
namespace BRALADOR.ViewModels.CommInterfaces
{
    public enum ProtocolType
    {
        Cdi,
        Hart,
        IoLink
    }
}
