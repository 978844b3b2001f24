namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Hands the communication the parameters of the shown menu for cyclic reading; MessageData is an ObservableCollection of IMenuEntryViewModel.
    /// </summary>
    public class UpdateMenuParamCyclicListMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
