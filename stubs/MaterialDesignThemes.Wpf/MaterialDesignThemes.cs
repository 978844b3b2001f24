/*
 * Stand-in for the MaterialDesignThemes.Wpf package (a WPF control library that is not served
 * here); not the real library. It holds only the types that BRALADOR's code and XAML use, as plain
 * WPF: DrawerHost shows its content with a left-drawer brush, SnackbarMessageQueue keeps the
 * messages queued for a snackbar.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public class DrawerHost : ContentControl
    {
        public static readonly DependencyProperty LeftDrawerBackgroundProperty =
            DependencyProperty.Register(nameof(LeftDrawerBackground), typeof(Brush), typeof(DrawerHost));

        public Brush LeftDrawerBackground
        {
            get => (Brush)GetValue(LeftDrawerBackgroundProperty);
            set => SetValue(LeftDrawerBackgroundProperty, value);
        }
    }

    public class SnackbarMessageQueue
    {
        private readonly Queue<object> messages = new Queue<object>();

        public SnackbarMessageQueue() : this(TimeSpan.FromSeconds(3))
        {
        }

        public SnackbarMessageQueue(TimeSpan messageDuration)
        {
            MessageDuration = messageDuration;
        }

        public TimeSpan MessageDuration { get; }

        public void Enqueue(object content) => messages.Enqueue(content);
    }
}
