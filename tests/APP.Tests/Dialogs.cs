using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace APP.Tests
{
    /// <summary>
    /// Plays the user in front of the modal windows a screen opens while a test drives it: every
    /// message box is read (its text kept in Messages) and answered, and a dialog of a given type
    /// gets the test's action once. It runs on a timer of the test's own thread, so it acts from
    /// inside the modal loop of the box or dialog.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Timer _timer;
        private readonly List<string> _messages = new List<string>();
        private readonly Dictionary<Type, Action<Form>> _actions = new Dictionary<Type, Action<Form>>();
        private readonly HashSet<Form> _done = new HashSet<Form>();
        private readonly Dictionary<Form, DateTime> _acted = new Dictionary<Form, DateTime>();
        private Exception _error;

        public Dialogs()
        {
            _timer = new Timer { Interval = 50 };
            _timer.Tick += OnTick;
            _timer.Start();
        }

        /// <summary>
        /// The texts of the message boxes shown so far, in order.
        /// </summary>
        public IList<string> Messages
        {
            get
            {
                if (_error != null) throw new InvalidOperationException("A dialog action failed.", _error);
                return _messages;
            }
        }

        /// <summary>
        /// How a message box is answered (by its text); OK (or Yes) unless set.
        /// </summary>
        public Func<string, DialogResult> Answer { get; set; } = text => DialogResult.OK;

        /// <summary>
        /// The action for the next dialog of type T opened modally.
        /// </summary>
        public Dialogs On<T>(Action<T> action) where T : Form
        {
            _actions[typeof(T)] = f => action((T)f);
            return this;
        }

        /// <summary>
        /// The action for the next dialog of the given type (one not public) opened modally.
        /// </summary>
        public Dialogs On(Type type, Action<Form> action)
        {
            _actions[type] = action;
            return this;
        }

        private void OnTick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                DateTime acted;
                if (_acted.TryGetValue(form, out acted) && form.Visible && DateTime.Now - acted > TimeSpan.FromSeconds(20))
                {
                    // A dialog the action did not close would hold the test for ever.
                    _acted.Remove(form);
                    _error = _error ?? new TimeoutException(form.GetType().Name + " stayed open after the test's action; messages: " + string.Join(" | ", _messages));
                    form.DialogResult = DialogResult.Abort;
                    continue;
                }
                if (_done.Contains(form) || !form.Visible) continue;
                if (form.GetType().Name.Contains("MessageBox"))
                {
                    _done.Add(form);
                    string text = MessageText(form);
                    _messages.Add(text);
                    DialogResult answer = Answer(text);
                    // A Yes/No box takes Yes for OK.
                    if (answer == DialogResult.OK && text != null && HasButton(form, "Yes")) answer = DialogResult.Yes;
                    form.DialogResult = answer;
                    continue;
                }
                Action<Form> action;
                if (_actions.TryGetValue(form.GetType(), out action))
                {
                    _done.Add(form);
                    _actions.Remove(form.GetType());
                    // Run after this tick: a message box the action brings up is then answered by
                    // the next ticks (a timer does not tick again while its tick runs).
                    Form target = form;
                    _acted[target] = DateTime.Now;
                    target.BeginInvoke((MethodInvoker)delegate
                    {
                        try
                        {
                            action(target);
                        }
                        catch (Exception ex)
                        {
                            _error = ex;
                            target.DialogResult = DialogResult.Abort;
                        }
                    });
                }
            }
        }

        private static string MessageText(Form box)
        {
            // Mono draws its message box as a form that keeps the text in this field.
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field != null ? (string)field.GetValue(box) : box.Text;
        }

        private static bool HasButton(Form box, string text)
        {
            return box.Controls.OfType<Button>().Any(b => b.Text.Replace("&", "") == text);
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
