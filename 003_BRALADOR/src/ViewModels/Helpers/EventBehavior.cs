using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace BRALADOR.ViewModels.Helpers
{
    /// <summary>
    /// Binds an ICommand to an event
    /// </summary>
    public class EventBehavior
    {
        /// <summary>
        /// Constructor with the internal-bound event
        /// </summary>
        /// <param name="routedEvent"></param>
        public EventBehavior(RoutedEvent routedEvent)
        {
            this.routedEvent = routedEvent;
        }

        /// <summary>
        /// Callback when a new property is registered to this behavior
        /// </summary>
        public void CallBack(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var element = obj as UIElement;
            property = args.Property;

            if (element != null)
            {
                if (args.OldValue != null)
                {
                    element.RemoveHandler(routedEvent, new RoutedEventHandler(EventHandler));
                }

                if (args.NewValue != null)
                {
                    element.AddHandler(routedEvent, new RoutedEventHandler(EventHandler));
                }
            }
        }

        private void EventHandler(object sender, RoutedEventArgs e)
        {
            // Get DependencyObject
            var dependencyObject = sender as DependencyObject;

            // check for success
            if (dependencyObject != null)
            {
                // get registered ICommand 
                var command = dependencyObject.GetValue(property) as ICommand;

                // execute command
                if (command != null)
                {
                    if (command.CanExecute(e))
                    {
                        command.Execute(e);
                    }
                }
            }
        }

        // Property (see binding)
        private DependencyProperty property;

        // Event
        readonly RoutedEvent routedEvent;
    }

    /// <summary>
    /// Selector behavior 
    /// </summary>
    public class SelectorBehavior
    {
        /// <summary>
        /// Register MouseDoubleClick property
        /// </summary>
        public static readonly DependencyProperty MouseDoubleClickProperty =
            BehaviorFactory<SelectorBehavior>.CreateBehavior("MouseDoubleClickCommand", Selector.MouseDoubleClickEvent);

        // Setter/Getter for Proeprty
        public static void SetMouseDoubleClickCommand(DependencyObject o, ICommand value)
        {
            o.SetValue(MouseDoubleClickProperty, value);
        }

        public static ICommand GetMouseDoubleClickCommand(DependencyObject o)
        {
            return o.GetValue(MouseDoubleClickProperty) as ICommand;
        }
    }

    /// <summary>
    /// Behavior factory for blending events and commands 
    /// </summary> 
    public class BehaviorFactory<T>
    {
        private BehaviorFactory()
        {
        }

        public static DependencyProperty CreateBehavior(string name, RoutedEvent routedEvent)
        {
            var behavior = new EventBehavior(routedEvent);

            return DependencyProperty.RegisterAttached(
                name,
                typeof(ICommand),
                typeof(T),
                new PropertyMetadata(behavior.CallBack));
        }
    }
}
