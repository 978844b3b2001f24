namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Asks the communication to run a command (Command) on parameters, e.g. to start or stop cyclic reading.
    /// </summary>
    public class ParameterMessage : CallbackMessage<object>
    {
        /// <summary>
        /// The command to run.
        /// </summary>
        public WatsonCommands Command { get; set; }

        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
