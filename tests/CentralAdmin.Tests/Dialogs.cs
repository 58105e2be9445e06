using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CentralAdmin.Tests
{
    /// <summary>
    /// Plays the user in front of the modal windows a job opens: every message box is read (its
    /// text kept in Messages) and answered Yes/OK, and a dialog of a given type gets the test's
    /// action once. It runs on a timer of the test's own thread, so it acts from inside the modal
    /// loop of the box or dialog.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Timer _timer;
        private readonly Dictionary<string, Action<Form>> _actions = new Dictionary<string, Action<Form>>();
        private readonly HashSet<Form> _done = new HashSet<Form>();
        private Exception _error;

        public Dialogs()
        {
            _timer = new Timer { Interval = 50 };
            _timer.Tick += OnTick;
            _timer.Start();
        }

        public List<string> Messages { get; } = new List<string>();

        /// <summary>
        /// Answers No to the message boxes whose text this picks; the others get Yes (or OK).
        /// </summary>
        public Func<string, bool> SayNo { get; set; } = text => false;

        /// <summary>
        /// The action for the next dialog of type T shown.
        /// </summary>
        public Dialogs On<T>(Action<T> action) where T : Form
        {
            _actions[typeof(T).Name] = f => action((T)f);
            return this;
        }

        /// <summary>
        /// The file name the next file dialog gives (Mono shows it as a form of its own).
        /// </summary>
        public Dialogs OnFileDialog(string fileName)
        {
            _actions["DialogForm"] = f =>
            {
                var dialog = (FileDialog)f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                dialog.FileName = fileName;
                f.DialogResult = DialogResult.OK;
            };
            return this;
        }

        /// <summary>
        /// Fails the test with what a dialog action threw.
        /// </summary>
        public void Check()
        {
            if (_error != null) throw new InvalidOperationException("A dialog action failed; messages: " + string.Join(" | ", Messages), _error);
        }

        private void OnTick(object sender, EventArgs e)
        {
            // A dialog shown again (the export wizard's connect dialog) gets the next action anew.
            _done.RemoveWhere(f => f.IsDisposed || !f.Visible);
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (_done.Contains(form) || !form.Visible) continue;
                if (form.GetType().Name.Contains("MessageBox"))
                {
                    _done.Add(form);
                    // Mono draws its message box as a form that keeps the text in this field.
                    FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    string text = field != null ? (string)field.GetValue(form) : form.Text;
                    Messages.Add(text);
                    form.DialogResult = SayNo(text) ? DialogResult.No
                        : form.Controls.OfType<Button>().Any(b => b.Text.Replace("&", "") == "Yes") ? DialogResult.Yes : DialogResult.OK;
                    continue;
                }
                Action<Form> action;
                if (_actions.TryGetValue(form.GetType().Name, out action))
                {
                    _done.Add(form);
                    _actions.Remove(form.GetType().Name);
                    // Run after this tick, so that a box the action brings up is answered by the
                    // next ticks.
                    Form target = form;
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

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
