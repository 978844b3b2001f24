namespace BRALADOR.ViewModels.Interfaces
{
    /// <summary>
    /// Provides a closable feature for ViewModels.
    /// </summary>
    interface IClosable
    {
        /// <summary>
        /// Closes this instance and informs the <see cref="MainViewModel"/>.
        /// </summary>
        void Close();
    }
}
