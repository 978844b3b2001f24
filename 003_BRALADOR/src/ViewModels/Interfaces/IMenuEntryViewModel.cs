/*
 * Declares a menu entry view model that exposes only a settable name.
 */
namespace BRALADOR.ViewModels.Interfaces
{
    public interface IMenuEntryViewModel
    {
        string Name { get; set; }
    }
}
