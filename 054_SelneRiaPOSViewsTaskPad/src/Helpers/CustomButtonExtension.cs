/*
 * Defines an attached string property that, when set on a Button, binds the button's Command to a
 * command property of the TransactionViewModel, reached through the DataContext of the nearest
 * enclosing UserControl. A value containing a semicolon is routed whole to the ChainCommand
 * property. Any other value is split by PosCommandParser into an action name and a parameter.
 * Action names that TransactionViewModel does not expose as a public property are dropped, and the
 * button is left unbound.
 */
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Models.TransactionView;
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SelneRia.POS.Views.TaskPad.Helpers
{
    public class CustomButtonExtension : DependencyObject
    {
        static string CHAINCOMMAND = "ChainCommand";
        public static readonly DependencyProperty PosCommandProperty =
            DependencyProperty.RegisterAttached(
                "PosCommand",
                typeof(string),
                typeof(CustomButtonExtension),
                new FrameworkPropertyMetadata(string.Empty, OnPosCommandPropertyChanged));
        public static void SetPosCommand(DependencyObject element, string value)
        {
            element.SetValue(PosCommandProperty, value);
        }
        public static string GetPosCommand(DependencyObject element)
        {
            return (string)element.GetValue(PosCommandProperty);
        }

        private static void OnPosCommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Button button = d as Button;
            // Only Buttons with non-blank values are handled, so clearing the property later
            // leaves any earlier binding and parameter in place.
            if (button == null || e.NewValue == null || string.IsNullOrWhiteSpace(e.NewValue.ToString()))
                return;
            string posCommand = e.NewValue.ToString();
            string action = string.Empty;
            string parameter = string.Empty;
            if (posCommand.Contains(';'))
            {
                action = CHAINCOMMAND;
                parameter = posCommand;
            }
            else
            {
                PosCommandParser.Parse(posCommand, out action, out parameter);
            }
            // GetProperty with default flags finds only public properties, so a misspelled or
            // non-public action leaves Command untouched rather than creating a broken binding.
            if (typeof(TransactionViewModel).GetProperty(action) == null)
            {
                action = string.Empty;
                parameter = null;
            }
            if (!string.IsNullOrWhiteSpace(action))
            {
                Binding binding = new Binding();
                binding.Path = new PropertyPath(string.Format("DataContext.TransactionViewModel.{0}", action));
                // The path begins at the ancestor UserControl's DataContext, so the button must
                // sit inside a UserControl whose DataContext exposes TransactionViewModel.
                binding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(UserControl) };

                button.SetBinding(Button.CommandProperty, binding);
                // For example, "A;B" binds Command to ChainCommand and passes the full string
                // "A;B" as the parameter.
                button.CommandParameter = parameter;
            }
        }
    }
}
