using System;
using System.Threading.Tasks;

namespace BRALADOR.Common.Messaging
{
    /// <summary>
    /// Messenger which allows messaging without direct dependencies between components. 
    /// Communication is performed using plain .NET objects.
    /// </summary>
    public interface IMessenger
    {
        #region Register

        /// <summary>
        /// Registers <paramref name="action"/> to be executed when a message of Type <typeparam name="T"/>
        /// is sent.
        /// </summary>
        /// <typeparam name="T">Specifies Type</typeparam>
        /// <param name="action">Action to register</param>
        void Register<T>(Action<T> action);

        /// <summary>
        /// Registers <paramref name="action"/> to be executed when a message of Type <typeparam name="T"/>
        /// is sent.
        /// </summary>
        /// <typeparam name="T">Specifies Type</typeparam>
        /// <param name="receiver">Owner of the action (used to unregister for example)</param>
        /// <param name="action">Action to register</param>
        void Register<T>(object receiver, Action<T> action);

        /// <summary>
        /// Registers <paramref name="action"/> to reveive messages independet from type.
        /// </summary>
        /// <param name="action">Action to register</param>
        void RegisterAll(Action<object> action);

        /// <summary>
        /// Registers <paramref name="action"/> to reveive messages independet from type.
        /// </summary>
        /// <param name="receiver">Owner of the action (used to unregister for example)</param>
        /// <param name="action">Action to register</param>
        void RegisterAll(object receiver, Action<object> action);

        #endregion
        #region Unregister

        /// <summary>
        /// Unregisters all actions for all types. This method is rarely used and should
        /// be done with care!
        /// </summary>
        void Unregister();

        /// <summary>
        /// Unregisters all actions for the specified owner <paramref name="receiver"/>.
        /// </summary>
        /// <param name="receiver">Owner of the actions</param>
        void Unregister(object receiver);

        /// <summary>
        /// Unregisters all actions for Type <typeparam name="T"/>.
        /// </summary>
        /// <typeparam name="T">Type of action</typeparam>
        void Unregister<T>();

        /// <summary>
        /// Unregisters all actions for Type <typeparam name="T"/> and owner <paramref name="receiver"/>
        /// </summary>
        /// <typeparam name="T">Type of action</typeparam>
        /// <param name="receiver">Owner of the actions</param>
        void Unregister<T>(object receiver);

        /// <summary>
        /// Unregisters the specified <paramref name="action"/>.
        /// </summary>
        /// <typeparam name="T">Type of action</typeparam>
        /// <param name="action">Action to be unregistered</param>
        void Unregister<T>(Action<T> action);

        /// <summary>
        /// Unregisters the specified <paramref name="action"/> for the owner <paramref name="receiver"/>
        /// </summary>
        /// <typeparam name="T">Type of action</typeparam>
        /// <param name="receiver">Owner of the action</param>
        /// <param name="action">Action to be unregistered</param>
        void Unregister<T>(object receiver, Action<T> action);

        #endregion

        #region Send

        /// <summary>
        /// Sends <paramref name="message"/> to all registered receivers.
        /// </summary>
        /// <typeparam name="T">Type of message</typeparam>
        /// <param name="message">Original message</param>
        /// <returns>Original message (CanceMessage)</returns>
        T Send<T>(T message);

        /// <summary>
        /// Sends a <paramref name="msg"/> to all registered receivers and all message receivers.
        /// </summary>
        /// <param name="msg">Message to be send</param>
        /// <returns>A Task object encapsulating the asynchronous processing progress</returns>
        Task SendAsync(CallbackMessage msg);

        /// <summary>
        /// Sends a message of generic type with one parameter of type <typeparamref name="T"/>. 
        /// </summary>
        /// <typeparam name="T">Type of parameter</typeparam>
        /// <param name="msg">Message to send including parameters</param>
        /// <returns>A Task object containing the asynchronously returned parameters, e.g. choosen file path</returns>
        Task<CallbackMessageResult<T>> SendAsync<T>(CallbackMessage<T> msg);

        /// <summary>
        /// Sends a message of generic type with two parameters of type <typeparamref name="TFirst"/> and type <typeparamref name="TSecond"/>.
        /// </summary>
        /// <typeparam name="TFirst">Type of first parameter</typeparam>
        /// <typeparam name="TSecond">Type of second parameter</typeparam>
        /// <param name="msg">Message to send including parameters</param>
        /// <returns>A Task object containing the asynchronously returned parameters, e.g. choosen file path</returns>
        Task<CallbackMessageResult<TFirst, TSecond>> SendAsync<TFirst, TSecond>(CallbackMessage<TFirst, TSecond> msg);

        /// <summary>
        /// Sends a message of generic type with three parameters of type <typeparamref name="TFirst"/>, type <typeparamref name="TSecond"/> and type <typeparamref name="TThird"/>.
        /// </summary>
        /// <typeparam name="TFirst">Type of first parameter</typeparam>
        /// <typeparam name="TSecond">Type of second parameter</typeparam>
        /// <typeparam name="TThird">Type of third parameter</typeparam>
        /// <param name="msg">Message to send including parameters</param>
        /// <returns>A Task object containing the asynchronously returned parameters, e.g. choosen file path</returns>
        Task<CallbackMessageResult<TFirst, TSecond, TThird>> SendAsync<TFirst, TSecond, TThird>(CallbackMessage<TFirst, TSecond, TThird> msg);
        #endregion
    }
}
