/*
 * Chooses a view for a view model by naming convention. For an item whose type name ends in
 * "ViewModel", it searches that type's assembly for a type whose name ends in "View" instead, then
 * for the bare stem. It wraps the match in a DataTemplate that creates the view.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRALADOR.ViewModels.Helpers
{
    public class ViewTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (container is ContentPresenter presenter)
            {
                if (item != null)
                {
                    Type type = item.GetType();
                    string name = type.Name;
                    if (name.EndsWith("ViewModel"))
                    {
                        // For example, "SettingsViewModel" gives the stem "Settings", so
                        // "SettingsView" is tried first and then "Settings".
                        name = name.Substring(0, name.Length - "ViewModel".Length);

                        // The view of FooViewModel is FooView, or Foo (AboutBox).
                        Type viewType = type.Assembly.GetTypes().FirstOrDefault(t => t.Name == name + "View")
                                        ?? type.Assembly.GetTypes().FirstOrDefault(t => t.Name == name);
                        if (viewType != null)
                        {
                            // Builds one instance only to check that the type is a
                            // DependencyObject; that instance is discarded, and the factory
                            // creates the instance that is shown.
                            DependencyObject view = Activator.CreateInstance(viewType) as DependencyObject;
                            if (view != null)
                            {
                                FrameworkElementFactory frameworkElementFactory = new FrameworkElementFactory(viewType);
                                return new DataTemplate(type)
                                {
                                    VisualTree = frameworkElementFactory
                                };
                            }
                        }
                    }
                }
            }
            // Reached when the container is not a ContentPresenter, the item is null, the suffix
            // is missing, no type matches, or the match is not a DependencyObject.
            return base.SelectTemplate(item, container);
        }
    }
}
