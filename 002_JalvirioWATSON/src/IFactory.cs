/*
 * Declares object creation by interface, as generic or Type-based overloads, optionally picking an
 * implementation by type name and passing constructor arguments; GetAllInstances returns instances
 * for one interface.
 */
using System;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
    public interface IFactory
    {
        T GetInstance<T>();

        T GetInstance<T>(object[] ctorArgs);

        T GetInstance<T>(string typeName);

        T GetInstance<T>(string typeName, object[] ctorArgs);

        object GetInstance(Type iface);

        object GetInstance(Type iface, object[] ctorArgs);

        object GetInstance(Type iface, string typeName);

        object GetInstance(Type iface, string typeName, object[] ctorArgs);

        IEnumerable<T> GetAllInstances<T>();

        IEnumerable<object> GetAllInstances(Type iface);
    }
}
