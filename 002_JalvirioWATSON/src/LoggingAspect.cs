/*
 * Logs calls on context-bound objects through .NET Remoting message sinks. A class marked with
 * LoggingAttribute gets a LoggingProperty in its new context, and that property wraps the object's
 * sink chain in a LoggingAspect. Each synchronous call then logs its name and arguments, passes
 * the message on, and logs the out arguments and return value, or the exception. Property
 * accessors are not logged.
 */
using System;
using Jalvirio.Logging;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using System.Text;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// An interceptor sink placed in front of the next sink in the chain; LoggingProperty creates
    /// one for each object.
    /// </summary>
    public class LoggingAspect : IMessageSink
    {
        private readonly ILogger logger;

        public LoggingAspect(IMessageSink next)
        {
            NextSink = next;
            // The logger comes from Factory at construction, so it must be resolvable when the
            // first logged object is created.
            logger = Factory.GetInstance<ILogger>();
        }

        public IMessageSink NextSink { get; }

        private void Preprocess(IMessage msg)
        {
            var buf = new StringBuilder();
            buf.Append("Call: ");
            // Methods whose names contain "get_" or "set_", which covers property accessors, are
            // skipped, and so are messages that are not method messages.
            if (msg is IMethodMessage && !((IMethodMessage)msg).MethodName.Contains("get_") && !((IMethodMessage)msg).MethodName.Contains("set_"))
            {
                var methodMessage = (IMethodMessage)msg;
                var typeAndName = Type.GetType(methodMessage.TypeName) + "." + methodMessage.MethodName;
                buf.Append(typeAndName + "(");
                for (int i = 0; i < methodMessage.ArgCount; i++)
                {
                    if (i > 0)
                        buf.Append(", ");
                    // Each argument is printed by string concatenation, giving text such as "Call:
                    // Ns.T.M(a = 1, b = 2)".
                    buf.Append(methodMessage.GetArgName(i) + " = " + methodMessage.GetArg(i));
                }
                buf.Append(")");
                logger.Info(buf);
            }
        }

        private void PostProcess(IMessage msg, IMessage msgReturn)
        {
            var buff = new StringBuilder();
            buff.Append("Return: ");
            if (msg is IMethodMessage && msgReturn is IMethodReturnMessage && !((IMethodMessage)msg).MethodName.Contains("get_") && !((IMethodMessage)msg).MethodName.Contains("set_"))
            {
                var methodReturn = (IMethodReturnMessage)msgReturn;
                var excp = methodReturn.Exception;
                // A thrown exception is logged at Error level with its full text, and no return
                // value or out arguments are logged for that call.
                if (excp != null)
                {
                    buff.Append("Exception was thrown: " + excp);
                    logger.Error(buff);
                }
                else
                {
                    // The name is taken from this call's own message, so overlapping calls keep theirs.
                    var methodMessage = (IMethodMessage)msg;
                    buff.Append(Type.GetType(methodMessage.TypeName) + "." + methodMessage.MethodName + "(");
                    if (methodReturn.OutArgCount > 0)
                    {
                        buff.Append("out parameters[");
                        for (int i = 0; i < methodReturn.OutArgCount; i++)
                        {
                            if (i > 0)
                                buff.Append(", ");
                            buff.Append(methodReturn.GetOutArgName(i) + " = " + methodReturn.GetOutArg(i));
                        }
                        buff.Append("] ");
                    }
                    // A null return value, as with void methods, adds no "returned" part.
                    if (methodReturn.ReturnValue != null && methodReturn.ReturnValue.GetType() != typeof(void))
                    {
                        buff.Append("returned [" + methodReturn.ReturnValue + "]");
                    }
                    buff.Append(")");
                    logger.Info(buff);
                }
            }
        }

        /// <summary>
        /// Logging wraps the forwarded call, so the Call line comes before the target runs and the
        /// Return line after; the reply message is returned unchanged.
        /// </summary>
        public IMessage SyncProcessMessage(IMessage msg)
        {
            Preprocess(msg);
            IMessage msgReturn = NextSink.SyncProcessMessage(msg);
            PostProcess(msg, msgReturn);
            return msgReturn;
        }

        /// <summary>
        /// Asynchronous messages are not supported and throw.
        /// </summary>
        public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
        {
            throw new InvalidOperationException();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class LoggingAttribute : ContextAttribute
    {
        /// <summary>
        /// "CallLogging" is the attribute name handed to ContextAttribute.
        /// </summary>
        public LoggingAttribute() : base("CallLogging")
        {
        }

        public override void GetPropertiesForNewContext(IConstructionCallMessage msg)
        {
            // Adds the property that contributes the logging sink for objects created in this
            // context.
            msg.ContextProperties.Add(new LoggingProperty());
        }
    }

    public class LoggingProperty : IContextProperty, IContributeObjectSink
    {
        public string Name => "CallLoggingProperty";

        /// <summary>
        /// Every context is accepted, and Freeze below has nothing to do.
        /// </summary>
        public bool IsNewContextOK(Context newCtx)
        {
            return true;
        }

        public void Freeze(Context newContext)
        {
        }

        /// <summary>
        /// Called for each object in the context, so each object gets its own LoggingAspect in
        /// front of next.
        /// </summary>
        public IMessageSink GetObjectSink(MarshalByRefObject obj, IMessageSink next)
        {
            return new LoggingAspect(next);
        }
    }
}
