/*
 * Finds and creates implementations of a requested type among the application's own assemblies.
 * The static constructor loads every BRALADOR*.dll beside the executing assembly, then keeps all
 * loaded assemblies whose full name contains BRALADOR, and that list stays fixed for the process.
 * Lookups scan these assemblies in order and take the first non-abstract type assignable to the
 * request, optionally also matching its simple name, so a concrete requested class matches itself.
 * Overloads without arguments call a constructor whose parameters all have defaults if one exists,
 * else the parameterless one. A missing match throws InstanceNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Instrumentation;
using System.Reflection;

namespace BRALADOR.Common
{
    public static class Factory
    {
        static Factory()
        {
            var baseDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "./";
            var files = Directory.GetFiles(baseDirectory, "BRALADOR*.dll");

            foreach (var file in files)
            {
                // A failure loading any file escapes the static constructor and surfaces as a
                // TypeInitializationException on first use of Factory.
                AppDomain.CurrentDomain.Load(AssemblyName.GetAssemblyName(file));
            }

            Assemblies = AppDomain.CurrentDomain.GetAssemblies() // includes all application assemblies, and only previously loaded plugins.
                .Where(assembly => assembly.FullName.Contains("BRALADOR")) // only our assemblies or plugins that follow our spec
               .ToList();
        }

        private static List<Assembly> Assemblies { get; }

        public static T GetInstance<T>()
        {
            var type = FindImplementation(typeof(T));
            // Null when no constructor qualifies, which sends the call to the parameterless
            // constructor below.
            var ctorArgs = GetDefaultArguments(type);

            if (ctorArgs != null) {
              return (T)Activator.CreateInstance(type, ctorArgs);
            }
            return (T)Activator.CreateInstance(type);
        }

        public static T GetDefaultInstance<T>()
        {
            var types = FindImplementations(typeof(T));

            // Only the first implementation whose simple name starts with Default is created,
            // using its parameterless constructor.
            foreach (var type in types.Where(type => type.Name.StartsWith("Default")))
            {
                return (T)Activator.CreateInstance(type);
            }

            throw new InstanceNotFoundException();
        }

        public static T GetInstance<T>(object[] ctorArgs)
        {
            return (T)Activator.CreateInstance(FindImplementation(typeof(T)), ctorArgs);
        }

        public static T GetInstance<T>(string typeName)
        {
            var type = FindImplementation(typeof(T), typeName);
            var ctorArgs = GetDefaultArguments(type);

            if (ctorArgs != null) {
              return (T)Activator.CreateInstance(type, ctorArgs);
            }

            return (T)Activator.CreateInstance(type);
        }

        public static T GetInstance<T>(string typeName, object[] ctorArgs)
        {
            return (T)Activator.CreateInstance(FindImplementation(typeof(T), typeName), ctorArgs);
        }

        public static object GetInstance(Type iface)
        {
            var type = FindImplementation(iface);
            var ctorArgs = GetDefaultArguments(type);

            if (ctorArgs != null) {
              return Activator.CreateInstance(type, ctorArgs);
            }

            return Activator.CreateInstance(type);
        }

        public static object GetInstance(Type iface, object[] ctorArgs)
        {
            return Activator.CreateInstance(FindImplementation(iface), ctorArgs);
        }

        public static object GetInstance(Type iface, string typeName)
        {
            var type = FindImplementation(iface, typeName);
            var ctorArgs = GetDefaultArguments(type);

            if (ctorArgs != null) {
              return Activator.CreateInstance(type, ctorArgs);
            }

            return Activator.CreateInstance(type);
        }

        public static object GetInstance(Type iface, string typeName, object[] ctorArgs)
        {
            return Activator.CreateInstance(FindImplementation(iface, typeName), ctorArgs);
        }

        public static IEnumerable<T> GetAllInstances<T>()
        {
            var types = FindImplementations(typeof(T)).ToList();
            // Every implementation found is created with its parameterless constructor; if none is
            // found, FindImplementations throws.
            return types.Select(type => (T)Activator.CreateInstance(type)).ToList();
        }

        public static IEnumerable<object> GetAllInstances(Type iface)
        {
            var types = FindImplementations(iface).ToList();
            return types.Select(Activator.CreateInstance).ToList();
        }

        private static Type FindImplementation(Type t)
        {
            // The first hit wins, so the implementation returned depends on assembly order and on
            // type order within each assembly.
            foreach (var assembly in Assemblies) {
              foreach (var type in assembly.GetTypes()) {
                if (t.IsAssignableFrom(type) && !type.IsAbstract) {
                  return type;
                }
              }
            }

            throw new InstanceNotFoundException();
        }

        private static Type FindImplementation(Type t, string typeName)
        {
            foreach (var assembly in Assemblies) {
              foreach (var type in assembly.GetTypes()) {
                if (type.Name == typeName && t.IsAssignableFrom(type) && !type.IsAbstract) {
                  return type;
                }
              }
            }

            throw new InstanceNotFoundException();
        }

        private static IEnumerable<Type> FindImplementations(Type t)
        {
            var types = new List<Type>();

            foreach (var assembly in Assemblies) {
              types.AddRange(assembly.GetTypes().Where(type => t.IsAssignableFrom(type) && type.IsAbstract == false));
            }

            // Unlike the single lookups, this one treats an empty result as failure instead of
            // returning an empty list.
            if (types.Count == 0)
            {
                throw new InstanceNotFoundException();
            }

            return types;
        }

        private static object[] GetDefaultArguments(Type type)
        {
          // A qualifying constructor has at least one parameter, and every parameter has a default
          // (DefaultValue is DBNull.Value for a parameter without one). For example, Foo(int
          // retries = 3) yields the arguments [3], while Foo() and Foo(int a, int b = 1) do not
          // qualify.
          var ctor = type.GetConstructors().FirstOrDefault(ct => ct.GetParameters().Length > 0 && ct.GetParameters().All(p => p.DefaultValue != DBNull.Value));
          return ctor?.GetParameters().Select(p => p.DefaultValue).ToArray();
        }
    }
}
