/*
 * Declares connect and disconnect messages, each carrying an untyped data payload on top of
 * CallbackMessage<object>.
 */
using BRALADOR.Common.Messaging.Messages;

namespace BRALADOR.Common.Messaging.Messages
{
    public class DisconnectMessage : CallbackMessage<object>
    {
        public object MessageData { get; set; }

    }


    public class ConnectMessage : CallbackMessage<object>
    {
        public object MessageData { get; set; }

    }
}
