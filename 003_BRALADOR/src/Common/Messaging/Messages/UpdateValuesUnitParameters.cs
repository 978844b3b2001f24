namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message class for updating unit parameters values.
    /// </summary>
    public class UpdateValuesUnitParameters : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
