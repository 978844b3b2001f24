/*
 * The application's messenger: a message goes synchronously, on the sender's thread, to every
 * action registered for the message's type (the static type of Send<T>) and to the actions
 * registered for all messages. A receiver owns its actions, so Unregister(receiver) removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BRALADOR.Common.Messaging
{
    public class Messenger : IMessenger
    {
        /// <summary>
        /// Action is kept only so that Unregister can compare delegates. Invoke is what delivery
        /// calls: for Register&lt;T&gt; it casts the object back to T, and for RegisterAll it is
        /// the action itself.
        /// </summary>
        private class Registration
        {
            public object Receiver;
            public Type MessageType;
            public Delegate Action;
            public Action<object> Invoke;
        }

        /// <summary>
        /// Every read and change of this list happens under a lock on the list itself.
        /// </summary>
        private readonly List<Registration> registrations = new List<Registration>();

        /// <summary>
        /// This is one shared instance, so registrations made through Default reach every sender
        /// that also uses Default.
        /// </summary>
        public static IMessenger Default { get; } = new Messenger();

        /// <summary>
        /// Registered with a null receiver. Unregister(null) removes such actions, as do the type
        /// and action variants.
        /// </summary>
        public void Register<T>(Action<T> action) => Register(null, action);

        /// <summary>
        /// The cast cannot fail, because delivery matches the registered type exactly against the
        /// sent type.
        /// </summary>
        public void Register<T>(object receiver, Action<T> action) => Add(receiver, typeof(T), action, message => action((T)message));

        public void RegisterAll(Action<object> action) => RegisterAll(null, action);

        /// <summary>
        /// A null message type marks a registration that receives every message.
        /// </summary>
        public void RegisterAll(object receiver, Action<object> action) => Add(receiver, null, action, action);

        public void Unregister() => Remove(registration => true);

        /// <summary>
        /// The == on object compares references, so only this exact receiver instance matches.
        /// </summary>
        public void Unregister(object receiver) => Remove(registration => registration.Receiver == receiver);

        public void Unregister<T>() => Remove(registration => registration.MessageType == typeof(T));

        public void Unregister<T>(object receiver) =>
            Remove(registration => registration.MessageType == typeof(T) && registration.Receiver == receiver);

        /// <summary>
        /// Delegate equality compares target and method. Passing the same delegate or method group
        /// removes it, while a second, identical-looking lambda does not match.
        /// </summary>
        public void Unregister<T>(Action<T> action) =>
            Remove(registration => registration.MessageType == typeof(T) && Equals(registration.Action, action));

        public void Unregister<T>(object receiver, Action<T> action) =>
            Remove(registration => registration.MessageType == typeof(T) && registration.Receiver == receiver && Equals(registration.Action, action));

        /// <summary>
        /// The match uses typeof(T), not the runtime type. Send&lt;object&gt;(message) thus reaches
        /// only RegisterAll and Register&lt;object&gt; actions. The same object is returned, so the
        /// caller can read what receivers set on it.
        /// </summary>
        public T Send<T>(T message)
        {
            Deliver(typeof(T), message);
            return message;
        }

        /// <summary>
        /// This uses the runtime type, so the message reaches actions registered for its concrete
        /// class. Receivers run before the task is returned and may already have completed it.
        /// </summary>
        public Task SendAsync(CallbackMessage msg)
        {
            Deliver(msg.GetType(), msg);
            return msg.Completion.Task;
        }

        public async Task<CallbackMessageResult<T>> SendAsync<T>(CallbackMessage<T> msg)
        {
            Deliver(msg.GetType(), msg);
            // The value is read after the await, once the receiver's Callback has stored it.
            return new CallbackMessageResult<T>(await msg.Completion.Task, msg.Value);
        }

        public async Task<CallbackMessageResult<TFirst, TSecond>> SendAsync<TFirst, TSecond>(CallbackMessage<TFirst, TSecond> msg)
        {
            Deliver(msg.GetType(), msg);
            return new CallbackMessageResult<TFirst, TSecond>(await msg.Completion.Task, msg.First, msg.Second);
        }

        public async Task<CallbackMessageResult<TFirst, TSecond, TThird>> SendAsync<TFirst, TSecond, TThird>(CallbackMessage<TFirst, TSecond, TThird> msg)
        {
            Deliver(msg.GetType(), msg);
            return new CallbackMessageResult<TFirst, TSecond, TThird>(await msg.Completion.Task, msg.First, msg.Second, msg.Third);
        }

        private void Add(object receiver, Type messageType, Delegate action, Action<object> invoke)
        {
            lock (registrations)
                registrations.Add(new Registration { Receiver = receiver, MessageType = messageType, Action = action, Invoke = invoke });
        }

        private void Remove(Predicate<Registration> match)
        {
            lock (registrations)
                registrations.RemoveAll(match);
        }

        /// <summary>
        /// Runs the actions registered when the message is sent, in registration order; an action
        /// may register or unregister others while it runs.
        /// </summary>
        private void Deliver(Type messageType, object message)
        {
            // The matching registrations are copied under the lock, and the actions run outside
            // it. An action can therefore register or unregister without deadlock, and a
            // registration removed meanwhile still gets this message.
            Registration[] receivers;
            lock (registrations)
                receivers = registrations.Where(registration => registration.MessageType == null || registration.MessageType == messageType).ToArray();
            // An exception thrown by an action propagates to the sender and skips the actions
            // after it.
            foreach (var registration in receivers)
                registration.Invoke(message);
        }
    }
}
