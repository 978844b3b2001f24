/*
 * Creates instances of interface implementations found by reflection in the program's own
 * libraries. The static constructor runs once before first use. It loads every DLL beside the
 * executing assembly whose file name contains WATSON, then caches all loaded assemblies whose full
 * name contains WATSON. Each GetInstance overload resolves a concrete type through
 * FindImplementation: the first assignable non-abstract type, or the one with a given simple
 * name. It then builds that type with the caller's arguments, with the defaults of an all-optional
 * constructor from GetDefaultArguments, or parameterlessly. GetAllInstances and GetDefaultInstance
 * use FindImplementations, which throws InstanceNotFoundException when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Instrumentation;
using System.Reflection;

namespace Jalvirio.WATSON
{
    /// <summary>
    ///     Provides a simple IoC factory.
    /// </summary>
    public static class Factory
    {
        /// <summary>
        /// Runs once per AppDomain before any member is used; an exception thrown here makes every
        /// later use of Factory fail with a type initialization error.
        /// </summary>
        static Factory()
        {
            // GetDirectoryName can return null, in which case the search falls back to the current
            // directory.
            var currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? ".";

            // The pattern is matched against file names. Loading each file by its assembly name
            // brings it into the AppDomain, so GetAssemblies below includes it even if nothing has
            // referenced it yet.
            foreach (var file in Directory.GetFiles(currentDirectory, "*WATSON*.dll"))
                AppDomain.CurrentDomain.Load(AssemblyName.GetAssemblyName(file));

            // The filter tests the assembly's full name, not its file name. The list keeps the
            // order GetAssemblies returns, and that order decides which implementation
            // FindImplementation finds first.
            Assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => assembly.FullName.Contains("WATSON")).ToList();
        }

        /// <summary>
        /// Assigned only in the static constructor and read by every lookup.
        /// </summary>
        private static List<Assembly> Assemblies { get; }

        /// <summary>
        ///     Returns a new instance of an implementation of the specified interface.
        /// </summary>
        /// <typeparam name="T">The interface to find an implementation for.</typeparam>
        /// <returns>An instance of type inheritted from T.</returns>
        public static T GetInstance<T>()
        {
            // Throws InstanceNotFoundException when no cached assembly holds a non-abstract type
            // assignable to T.
            var type = FindImplementation(typeof(T));

            // For a constructor like GpibConfiguration(byte adapter = 0, byte address = 0) this
            // yields {0, 0}. Null means there is no such constructor, and the parameterless
            // Activator call is used instead.
            var ctorArgs = GetDefaultArguments(type);

            return ctorArgs != null ? (T) Activator.CreateInstance(type, ctorArgs) : (T) Activator.CreateInstance(type);
        }

        /// <summary>
        ///     Returns a new instance of an implementation of the specified interface.
        /// </summary>
        /// <typeparam name="T">The interface to find an implementation for.</typeparam>
        /// <returns>An instance of type inheritted from T.</returns>
        public static T GetDefaultInstance<T>()
        {
            // FindImplementations already throws when there is no implementation at all, before
            // the name filter is applied.
            var instances = FindImplementations(typeof(T));
            // Only the first type whose simple name starts with Default is created; the loop
            // returns on its first pass.
            foreach (var type in instances.Where(type => type.Name.StartsWith("Default")))
            {
                // Uses the parameterless constructor; a Default type without one makes Activator
                // throw here rather than falling back to GetDefaultArguments.
                return (T)Activator.CreateInstance(type);
            }
            // Reached when implementations exist but none has a name with the Default prefix.
            throw new InstanceNotFoundException();
        }

        /// <summary>
        ///     Creates an instance of T passing ctorArgs to the relevant constructor.
        /// </summary>
        /// <typeparam name="T">The interface to find an implementation for.</typeparam>
        /// <param name="ctorArgs">Arguments to construct instance with.</param>
        /// <returns>An instance of type inheritted from T.</returns>
        public static T GetInstance<T>(params object[] ctorArgs)
        {
            // The arguments must match a constructor of the first type found; no default arguments
            // are filled in.
            return (T) Activator.CreateInstance(FindImplementation(typeof(T)), ctorArgs);
        }

        /// <summary>
        ///     Returns a specific concrete type of instance of the indicated interface.
        /// </summary>
        /// <typeparam name="T">The interface to find an implementation for.</typeparam>
        /// <param name="typeName">The concrete type to intantiate.</param>
        /// <returns>An instance of type inheritted from T.</returns>
        public static T GetInstance<T>(string typeName)
        {
            // typeName is compared with Type.Name, so the match is case-sensitive and ignores the
            // namespace; on a duplicate name the first assembly in list order wins.
            var type = FindImplementation(typeof(T), typeName);

            var ctorArgs = GetDefaultArguments(type);

            return ctorArgs != null ? (T) Activator.CreateInstance(type, ctorArgs) : (T) Activator.CreateInstance(type);
        }

        /// <summary>
        ///     Creates a specific concrete type instance passing ctorArgs to the relevant constructor.
        /// </summary>
        /// <typeparam name="T">The interface to find an implementation for.</typeparam>
        /// <param name="typeName">The concrete type to intantiate.</param>
        /// <param name="ctorArgs">Arguments to construct instance with.</param>
        /// <returns>An instance of type inheritted from T.</returns>
        public static T GetInstance<T>(string typeName, object[] ctorArgs)
        {
            return (T) Activator.CreateInstance(FindImplementation(typeof(T), typeName), ctorArgs);
        }

        /// <summary>
        ///     Returns a new instance of an implementation of the specified interface.
        /// </summary>
        /// <param name="iface">The interface to find an implementation for.</param>
        /// <returns>An instance of type inheritted from iface.</returns>
        public static object GetInstance(Type iface)
        {
            var type = FindImplementation(iface);

            var ctorArgs = GetDefaultArguments(type);

            // Same path as GetInstance<T>(), but returns object, for callers that know the
            // interface only at run time.
            return ctorArgs != null ? Activator.CreateInstance(type, ctorArgs) : Activator.CreateInstance(type);
        }

        /// <summary>
        ///     Creates an instance of implementation of iface passing ctorArgs to the relevant constructor.
        /// </summary>
        /// <param name="iface">The interface to find an implementation for.</param>
        /// <param name="ctorArgs">Arguments to construct instance with.</param>
        /// <returns>An instance of type inheritted from iface.</returns>
        public static object GetInstance(Type iface, object[] ctorArgs)
        {
            return Activator.CreateInstance(FindImplementation(iface), ctorArgs);
        }

        /// <summary>
        ///     Returns a specific concrete type of instance of the indicated interface.
        /// </summary>
        /// <param name="iface">The interface to find an implementation for.</param>
        /// <param name="typeName">The concrete type to intantiate.</param>
        /// <returns>An instance of type inheritted from iface.</returns>
        public static object GetInstance(Type iface, string typeName)
        {
            var type = FindImplementation(iface, typeName);

            var ctorArgs = GetDefaultArguments(type);
            return ctorArgs != null ? Activator.CreateInstance(type, ctorArgs) : Activator.CreateInstance(type);
        }

        /// <summary>
        ///     Creates a specific concrete type instance passing ctorArgs to the relevant constructor.
        /// </summary>
        /// <param name="iface">The interface to find an implementation for.</param>
        /// <param name="typeName">The concrete type to intantiate.</param>
        /// <param name="ctorArgs">Arguments to construct instance with.</param>
        /// <returns>An instance of type inheritted from iface.</returns>
        public static object GetInstance(Type iface, string typeName, object[] ctorArgs)
        {
            return Activator.CreateInstance(FindImplementation(iface, typeName), ctorArgs);
        }

        /// <summary>
        ///     Returns all the implementations of a specified interface.
        /// </summary>
        /// <typeparam name="T">The interface to find all the implementations of.</typeparam>
        /// <returns>A possibly empty list of instances of types which inherit from T.</returns>
        public static IEnumerable<T> GetAllInstances<T>()
        {
            // Every type found is created with its parameterless constructor, so one type without
            // such a constructor makes the whole call throw. ToList creates all instances now
            // rather than during enumeration.
            return FindImplementations(typeof(T)).Select(type => (T)Activator.CreateInstance(type)).ToList();
        }

        /// <summary>
        ///     Returns all the implementations of a specified interface.
        /// </summary>
        /// <param name="iface">The interface to find all the implementations of.</param>
        /// <returns>A possibly empty list of instances of types which inherit from iface.</returns>
        public static IEnumerable<object> GetAllInstances(Type iface)
        {
            // Passes Activator.CreateInstance(Type) as a method group; creation is eager and
            // parameterless, as in the generic overload.
            return FindImplementations(iface).Select(Activator.CreateInstance).ToList();
        }

        /// <summary>
        /// Scans assemblies in list order and types in GetTypes order and returns the first hit;
        /// when t is a class, t itself passes the IsAssignableFrom test.
        /// </summary>
        private static Type FindImplementation(Type t)
        {
            foreach (var assembly in Assemblies)
                foreach (var type in assembly.GetTypes())
                    if (t.IsAssignableFrom(type) && !type.IsAbstract) return type;

            // Thrown when no cached assembly contains a match.
            throw new InstanceNotFoundException();
        }

        private static Type FindImplementation(Type t, string typeName)
        {
            foreach (var assembly in Assemblies)
                foreach (var type in assembly.GetTypes())
                    if (type.Name == typeName && t.IsAssignableFrom(type) && !type.IsAbstract)
                        return type;

            throw new InstanceNotFoundException();
        }

        /// <summary>
        /// Unlike FindImplementation, gathers every match from every assembly, ordered by assembly
        /// and then by type.
        /// </summary>
        private static IEnumerable<Type> FindImplementations(Type t)
        {
            var types = new List<Type>();

            foreach (var assemblyTypes in Assemblies.Select(assembly => assembly.GetTypes().Where(type => t.IsAssignableFrom(type) && !type.IsAbstract)))
                types.AddRange(assemblyTypes);

            // An empty result throws, so callers never receive an empty sequence.
            if (types.Count == 0) throw new InstanceNotFoundException();

            return types;
        }

        private static object[] GetDefaultArguments(Type type)
        {
            // A parameter without a default reports DBNull.Value. This therefore picks the first
            // constructor that has at least one parameter, all of them optional. A parameterless
            // constructor is skipped because its parameter list is empty.
            var ctor = type.GetConstructors().FirstOrDefault(ct => ct.GetParameters().Length != 0 && ct.GetParameters().All(p => p.DefaultValue != DBNull.Value));
            // Returns null when no such constructor exists; callers use that null to choose the
            // parameterless Activator call.
            return ctor?.GetParameters().Select(p => p.DefaultValue).ToArray();
        }
    }
}
