/*
 * Messages that the receiver answers: it calls Callback with the dialog result (and the values of
 * the typed forms), which completes the sender's SendAsync. FailCallback lets the receiver report
 * that the requested action failed.
 */
using System;
using System.Threading.Tasks;

namespace BRALADOR.Common.Messaging
{
    /// <summary>
    /// Each message instance carries its own completion, so one message object is answered at most
    /// once.
    /// </summary>
    public class CallbackMessage
    {
        /// <summary>
        /// Internal, so senders outside this assembly reach the task only through
        /// Messenger.SendAsync.
        /// </summary>
        internal TaskCompletionSource<MessageResult> Completion { get; } = new TaskCompletionSource<MessageResult>();

        /// <summary>
        /// TrySetResult lets the first call win; later calls are ignored without an exception. If
        /// no receiver ever calls this, the sender's SendAsync never completes.
        /// </summary>
        public void Callback(MessageResult result) => Completion.TrySetResult(result);
    }

    public class CallbackMessage<T> : CallbackMessage
    {
        public T Value { get; set; }

        public Action<T> FailCallback { get; set; }

        /// <summary>
        /// The value is stored before the result completes the task, so SendAsync reads it after
        /// its await. A later second call still overwrites Value but leaves the result unchanged.
        /// </summary>
        public void Callback(MessageResult result, T value)
        {
            Value = value;
            Callback(result);
        }
    }

    public class CallbackMessage<TFirst, TSecond> : CallbackMessage
    {
        public TFirst First { get; set; }
        public TSecond Second { get; set; }

        /// <summary>
        /// First and second are set before the completion, in the same order as the one-value form.
        /// </summary>
        public void Callback(MessageResult result, TFirst first, TSecond second)
        {
            First = first;
            Second = second;
            Callback(result);
        }
    }

    public class CallbackMessage<TFirst, TSecond, TThird> : CallbackMessage
    {
        public TFirst First { get; set; }
        public TSecond Second { get; set; }
        public TThird Third { get; set; }

        /// <summary>
        /// All three values are stored before Callback completes the task, which lets the awaiting
        /// SendAsync read them.
        /// </summary>
        public void Callback(MessageResult result, TFirst first, TSecond second, TThird third)
        {
            First = first;
            Second = second;
            Third = third;
            Callback(result);
        }
    }

    /// <summary>
    /// This is a snapshot that Messenger.SendAsync builds once the receiver has answered, pairing
    /// the dialog result with the value read at that moment.
    /// </summary>
    public class CallbackMessageResult<T>
    {
        public CallbackMessageResult(MessageResult result, T value)
        {
            Result = result;
            Value = value;
        }

        public MessageResult Result { get; }
        public T Value { get; }
    }

    public class CallbackMessageResult<TFirst, TSecond>
    {
        public CallbackMessageResult(MessageResult result, TFirst first, TSecond second)
        {
            Result = result;
            First = first;
            Second = second;
        }

        public MessageResult Result { get; }
        public TFirst First { get; }
        public TSecond Second { get; }
    }

    public class CallbackMessageResult<TFirst, TSecond, TThird>
    {
        public CallbackMessageResult(MessageResult result, TFirst first, TSecond second, TThird third)
        {
            Result = result;
            First = first;
            Second = second;
            Third = third;
        }

        public MessageResult Result { get; }
        public TFirst First { get; }
        public TSecond Second { get; }
        public TThird Third { get; }
    }
}
