/*
 * Keeps a process-wide list of registered logger instances and hands back the first one whose
 * runtime type is exactly the requested type, or null if none matches; duplicates are kept, and
 * subclasses do not match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalvirio.Logging;

namespace BRALADOR.Common
{
  public static class LoggerProvider
  {
    #region Fields

    private static readonly List<ILogger> loggers;

    #endregion

    #region Methods

    /// <summary>
    /// Register a logger object instance
    /// </summary>
    /// <param name="viewModel">Logger object to register</param>
    public static void Register<T>(T viewModel) where T : class, ILogger
    {
      loggers.Add(viewModel);
    }

    /// <summary>
    /// Get instance of a logger of a specific type
    /// </summary>
    /// <typeparam name="T">Type of logger object to find</typeparam>
    /// <returns>Logger object of specified type</returns>
    public static T GetInstance<T>() where T : class, ILogger
    {
      return (T)loggers.FirstOrDefault(vm => vm.GetType() == typeof(T));
    }

    public static object CreateInstance(Type type)
    {     
      // Creates an instance with its parameterless constructor; the instance is not added to the
      // registry.
      return Activator.CreateInstance(type);
    }

    #endregion

    #region Constructors

    static LoggerProvider()
    {
      loggers = new List<ILogger>();
    }

    #endregion
  }
}
