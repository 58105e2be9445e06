/*
 * Builds the keys in code: four rows of characters, then a row of Back, Space and Enter. Each row
 * is a one-row UniformGrid, so its keys share the row's width equally. Each key's click acts on
 * Keyboard.FocusedElement as it is at that moment; with no focused element, the character and
 * Enter keys do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace SelneRia.POS.Core.Controls.TouchKeyboard
{
    /// <summary>
    /// The on-screen keyboard of the till's layout (the TouchKeyboard panel). Its keys take no
    /// focus, so a touch types into the element that has the keyboard focus: a character key sends
    /// its text, Back deletes the character before the caret and Enter sends the Enter key.
    /// </summary>
    public class KeyboardControl : UserControl
    {
        private static readonly string[] Rows = { "1234567890", "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM.-" };

        public KeyboardControl()
        {
            var keys = new StackPanel();
            foreach (string row in Rows)
            {
                var line = new UniformGrid { Rows = 1 };
                foreach (char key in row)
                {
                    // Each pass of foreach has its own key variable, so every button captures its
                    // own character; for example, the Q key types an uppercase Q.
                    line.Children.Add(Key(key.ToString(), () => Type(key.ToString())));
                }
                keys.Children.Add(line);
            }
            var last = new UniformGrid { Rows = 1 };
            // Runs the text-editing Backspace command on the focused element, so it works only
            // where that element handles editing commands.
            last.Children.Add(Key("Back", () => EditingCommands.Backspace.Execute(null, Keyboard.FocusedElement)));
            last.Children.Add(Key("Space", () => Type(" ")));
            last.Children.Add(Key("Enter", Enter));
            keys.Children.Add(last);
            Content = keys;
        }

        private static Button Key(string caption, System.Action press)
        {
            // Because the button cannot take focus, the field being typed into keeps it and stays
            // the target.
            var button = new Button { Content = caption, Focusable = false, MinHeight = 40 };
            button.Click += (sender, e) => press();
            return button;
        }

        private static void Type(string text)
        {
            if (Keyboard.FocusedElement is IInputElement target)
            {
                // Raises TextInput directly on the target, the event a text box receives for typed
                // characters.
                target.RaiseEvent(new TextCompositionEventArgs(Keyboard.PrimaryDevice, new TextComposition(InputManager.Current, target, text))
                {
                    RoutedEvent = TextCompositionManager.TextInputEvent
                });
            }
        }

        private static void Enter()
        {
            // KeyEventArgs needs a presentation source, so an element that is not in a shown
            // window gets nothing.
            if (Keyboard.FocusedElement is Visual visual && PresentationSource.FromVisual(visual) is PresentationSource source)
            {
                var target = (IInputElement)visual;
                // PreviewKeyDown is raised before KeyDown, so handlers on either event see the
                // Enter; no KeyUp is sent.
                target.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, System.Windows.Input.Key.Enter) { RoutedEvent = Keyboard.PreviewKeyDownEvent });
                target.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, System.Windows.Input.Key.Enter) { RoutedEvent = Keyboard.KeyDownEvent });
            }
        }
    }
}
