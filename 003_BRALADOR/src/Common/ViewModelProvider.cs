/*
 * Keeps a process-wide list of view models. CreateInstance builds one from a model, and optionally
 * a parent, and registers it. GetInstance returns the first registered instance of exactly the
 * requested type, or null, and Unregister drops an instance. Registered instances stay referenced
 * by the list until Unregister is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRALADOR.ViewModels.Interfaces;

namespace BRALADOR.Common
{
  public static class ViewModelProvider
  {
    #region Fields

    // ReSharper disable once InconsistentNaming
    private static readonly List<IViewModel> viewModels;

    #endregion

    #region Methods

    /// <summary>
    /// Register a view model object instance
    /// </summary>
    /// <param name="viewModel">View model object to register</param>
    public static void Register<T>(T viewModel) where T : class, IViewModel
    {
      viewModels.Add(viewModel);
    }

    /// <summary>
    /// Unregister view model to keep resource leakage to minimum
    /// </summary>
    /// <param name="viewModel">View model object to un-register</param>
    public static void Unregister<T>(T viewModel) where T : class, IViewModel
    {
      // Removes the first entry equal to the argument; an instance not in the list is ignored.
      viewModels.Remove(viewModel);
    }

    /// <summary>
    /// Get instance of a view model of a specific type
    /// </summary>
    /// <typeparam name="T">Type of view model object to find</typeparam>
    /// <returns>View model object of specified type</returns>
    public static T GetInstance<T>() where T : class, IViewModel
    {
      return (T)viewModels.FirstOrDefault(vm => vm.GetType() == typeof(T));
    }

    /// <summary>
    /// Create instance of a view model of a specific type
    /// </summary>
    /// <typeparam name="T">Type of view model object to create</typeparam>
    /// <returns>View model object of specified type</returns>
    public static T CreateInstance<T>(object model) where T : class, IViewModel
    {
      var ctorParams = new[] { model };

      if (typeof(T).IsInterface)
      {
        // For an interface T the concrete class is found by name, and model must implement IModel
        // or the cast throws. For example, T in namespace N, Prefix Ws and a model of class Sensor
        // give N.WsSensorViewModel.
        var prefix = ((Models.Interfaces.IModel)model).Prefix;
        var fullName = typeof(T).Namespace + "." + prefix + model.GetType().Name + "ViewModel";
        // Throws if the name is not found, and ignores case; without an assembly-qualified name,
        // Type.GetType searches only the calling assembly and mscorlib.
        var type = Type.GetType(fullName, true, true);
        var result = (T)Activator.CreateInstance(type, ctorParams);
        Register(result);
        return result;
      }
      else
      {
        var result = (T)Activator.CreateInstance(typeof(T), ctorParams);
        Register(result);
        return result;
      }
    }

    public static T CreateInstance<T>(object model, object parent) where T : class, IViewModel
    {
      // The chosen constructor must take the model and the parent, in this order.
      var ctorParams = new[] { model, parent };

      if (typeof(T).IsInterface)
      {
        var prefix = ((Models.Interfaces.IModel)model).Prefix;
        var fullName = typeof(T).Namespace + "." + prefix + model.GetType().Name + "ViewModel";
        var type = Type.GetType(fullName, true, true);
        var result = (T)Activator.CreateInstance(type, ctorParams);
        Register(result);
        return result;
      }
      else
      {
        var result = (T)Activator.CreateInstance(typeof(T), ctorParams);
        Register(result);
        return result;
      }
    }

    /// <summary>
    /// Create object using reflection of a specific type
    /// </summary>
    /// <returns>View model object of specified type</returns>
    public static object CreateInstance(Type type, object model)
    {
      // Unlike the generic overloads, this one does not register the result.
      var ctorParams = new[] { model };
      return Activator.CreateInstance(type, ctorParams);
    }

    #endregion

    #region Constructors

    static ViewModelProvider()
    {
      viewModels = new List<IViewModel>();
    }

    #endregion
  }
}
