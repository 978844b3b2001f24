/*
 * Describes a view model with an untyped model, an initialize step, and load and unload hooks. A
 * generic form types the model and tests which model it belongs to.
 */
using System.ComponentModel;

namespace BRALADOR.ViewModels.Interfaces
{
    public interface IViewModel : INotifyPropertyChanged
    {
        object Model { get; set; }

        void Initialize();

        void OnLoaded();

        void OnUnloaded();
    }
    /// <summary>
    /// T Model hides the base object Model, so implementers supply both, and callers holding only
    /// IViewModel see the untyped one.
    /// </summary>
    public interface IViewModel<T> : IViewModel where T : class
    {
        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        T Model { get; set; }

        /// <summary>
        /// Determines whether [is view model of] [the specified model].
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>
        ///   <c>true</c> if [is view model of] [the specified model]; otherwise, <c>false</c>.
        /// </returns>
        bool IsViewModelOf(T model);
    }
}
