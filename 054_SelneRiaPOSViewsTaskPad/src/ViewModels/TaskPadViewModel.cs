/*
 * View model behind TaskPadView. It resolves the cashier's task pad, fills a button grid for it,
 * and navigates between pads using a history stack. Init picks the starting pad by the same rules
 * as the controller and restores the saved width. Setting TaskPad rebuilds TaskPadButtons, filling
 * gaps in button indexes with Add placeholders. CallTaskPadCommand either runs a
 * semicolon-separated list of TransactionViewModel commands by reflection, or pushes the current
 * pad and opens another. GoBack pops one level, GoHome returns to the bottom of the stack, and
 * each command ends by refocusing the transaction view.
 */
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Models.TransactionView;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace SelneRia.POS.Views.TaskPad.ViewModels
{
    public class TaskPadViewModel : BaseViewModel
    {
        private ObservableCollection<ITaskPadButton> taskPadButtons = new ObservableCollection<ITaskPadButton>();
        /// <summary>
        /// Pads visited before the current one: the top is the most recent, and the bottom is the
        /// pad shown before the first navigation.
        /// </summary>
        private Stack<ITaskPad> previousTaskPad = new Stack<ITaskPad>();

        private ICommand callTaskPadCommand;

        private DelegateCommand goHomeCommand;
        private DelegateCommand goBackCommand;

        private ITaskPad taskPad;
        private double taskPadWidth;

        public ITaskPad TaskPad
        {
            get { return taskPad; }
            protected set
            {
                if (taskPad != value)
                {
                    taskPad = value;
                    TaskPadButtons = GetTaskPadButtons();
                    NotifyPropertyChanged("TaskPad");
                }
            }
        }

        ObservableCollection<ITaskPadButton> GetTaskPadButtons()
        {
            // The existing collection is cleared and refilled in place and then handed back to the
            // setter. Because it is the same instance, the setter skips its own notification, and
            // bound views update through collection-change events.
            ObservableCollection<ITaskPadButton> buttons = TaskPadButtons;
            buttons.Clear();

            foreach (ITaskPadButton button in Transaction.TaskPadButtons_GetByTaskPad(TaskPad.ID).OrderBy(o => o.ButtonIndex))
            {
                // Placeholders fill missing indexes. For example, buttons at indexes 0 and 3
                // produce [button0, Add(1), Add(2), button3]. Two buttons sharing an index are
                // appended one after the other, which shifts later positions.
                while (buttons.Count < button.ButtonIndex)
                {
                    TaskPadButtonModel buttonModel = new TaskPadButtonModel()
                    {
                        ButtonIndex = buttons.Count,
                        Type = TaskPadButtonType.Add,
                    };
                    buttons.Add(buttonModel);
                }
                // Each button's Image is replaced on the object returned by Transaction before the
                // button is added.
                button.Image = ResizeLoadedImage(button.Image);
                buttons.Add(button);
            }

            return buttons;
        }

        byte[] ResizeLoadedImage(byte[] content)
        {
            // Null passes through unchanged. Bytes that are not a readable image make FromStream
            // throw, and the exception propagates out of GetTaskPadButtons.
            if (content == null) { return content; }
            try
            {
                // resize the button image
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(content)))
                {
                    System.Drawing.Size scaled = new System.Drawing.Size(256, 256);
                    // Width and height are capped at 256 independently, so the aspect ratio is not
                    // preserved: for example, 512x128 becomes 256x128. Smaller images keep their
                    // size but are re-encoded as PNG.
                    using (System.Drawing.Image resized = image.GetThumbnailImage(Math.Min(scaled.Width, image.Width), Math.Min(scaled.Height, image.Height), null, IntPtr.Zero))
                    using (MemoryStream outStream = new MemoryStream())
                    {
                        resized.Save(outStream, System.Drawing.Imaging.ImageFormat.Png);
                        return outStream.ToArray();
                    }
                }
            }
            finally
            {
                // The forced collection runs after every image, whether or not resizing succeeded.
                GC.Collect();
            }
        }

        /// <summary>
        /// Returns null for a missing pad, a custom-button pad, or a register-default pad that
        /// could not be resolved to an ordinary one. This mirrors the controller's choice of view.
        /// </summary>
        ITaskPad GetTaskPad()
        {
            ICashier cashier = TransactionViewModel.Cashier;
            ITaskPad model = Transaction.TaskPad_GetById(cashier.POSTaskpad);
            if (model == null)
            {
                return null;
            }
            else
            {
                if (model.IsRegisterDefault)
                {
                    IRegister register = Transaction.Register_GetByNumer(RHSettingsBase.RegisterNumber);
                    if (register != null)
                    {
                        model = Transaction.TaskPad_GetById(register.POSTaskpad);
                    }
                }
            }
            if (model == null || model.IsCustomButton || model.IsRegisterDefault)
            {
                return null;
            }
            else
            {
                return model;
            }
        }

        public ObservableCollection<ITaskPadButton> TaskPadButtons
        {
            get { return taskPadButtons; }
            protected set
            {
                if (taskPadButtons != value)
                {
                    // Clearing the outgoing collection also empties it for anyone still holding a
                    // reference to it.
                    taskPadButtons.Clear();
                    taskPadButtons = value;
                    NotifyPropertyChanged("TaskPadButtons");
                }
            }
        }

        public ICommand CallTaskPadCommand
        {
            get
            {
                if (callTaskPadCommand == null)
                {
                    callTaskPadCommand = new DelegateCommand<object>(ExecuteCallTaskPadCommand);
                }
                return callTaskPadCommand;
            }
        }

        public DelegateCommand GoBackCommand
        {
            get
            {
                if (goBackCommand == null)
                {
                    goBackCommand = new DelegateCommand(ExecuteGoBackCommand, CanExecuteGoBackCommand);
                }
                return goBackCommand;
            }
        }

        public DelegateCommand GoHomeCommand
        {
            get
            {
                if (goHomeCommand == null)
                {
                    goHomeCommand = new DelegateCommand(ExecuteGoHomeCommand, CanExecuteGoHomeCommand);
                }
                return goHomeCommand;
            }
        }

        public double TaskPadWidth
        {
            get { return taskPadWidth; }
            set
            {
                if (taskPadWidth != value)
                {
                    taskPadWidth = value;
                    NotifyPropertyChanged("TaskPadWidth");
                    // Every change is persisted, including the NaN set by Init. Because NaN never
                    // equals itself, assigning NaN always notifies and saves again.
                    UserPreferences.Set(SharedConstants.PREFERENCE_TASKPAD_WIDTH, value);
                }
            }
        }


        public void Init()
        {
            this.TaskPad = GetTaskPad();
            TaskPadWidth = UserPreferences.Get<double>(SharedConstants.PREFERENCE_TASKPAD_WIDTH);
            // A stored width of zero or less becomes NaN, which WPF treats as automatic sizing. A
            // stored NaN fails this test and stays NaN.
            if (TaskPadWidth <= 0)
            {
                TaskPadWidth = double.NaN;
            }

            // History is reset only when the cashier changes, by reference. Re-initializing for
            // the same cashier resets TaskPad but keeps the back stack.
            if (_currentCasher == null || _currentCasher != Transaction.Cashier)
            {
                previousTaskPad = new Stack<ITaskPad>();
                _currentCasher = Transaction.Cashier;
                GoBackCommand.RaiseCanExecuteChanged();
                GoHomeCommand.RaiseCanExecuteChanged();
            }
        }

        void ExecuteCallTaskPadCommand(object taskPadID)
        {
            // Calls arriving while a command is running are ignored, for example a command that
            // itself triggers another button press.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // The argument must be the TaskPadButtonModel itself. Any other value returns
                // early, and the finally block still clears IsBusy and refocuses.
                if (taskPadID == null)
                    return;
                TaskPadButtonModel task = taskPadID as TaskPadButtonModel;
                if (task == null)
                    return;
                string cmd = task.Command;

                switch (task.Type)
                {
                    case TaskPadButtonType.CommandAction:
                        {
                            // For example, "A;B" runs A and then B, each only if its CanExecute
                            // accepts its parameter. Unknown names are skipped, and an exception
                            // from any command stops the rest and propagates.
                            string[] commandArray = cmd.Split(';');
                            foreach (var item in commandArray)
                            {
                                try
                                {
                                    string action = string.Empty;
                                    string parameter = null;
                                    PosCommandParser.Parse(item, out action, out parameter);
                                    if (typeof(TransactionViewModel).GetProperty(action) == null)
                                    {
                                        action = string.Empty;
                                        parameter = null;
                                    }
                                    if (!string.IsNullOrWhiteSpace(action))
                                    {
                                        ICommand command = typeof(TransactionViewModel).GetProperty(action).GetValue(TransactionViewModel) as ICommand;
                                        if (command != null &&
                                            command.CanExecute(parameter))
                                        {
                                            command.Execute(parameter);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    throw;
                                }
                            }
                        }
                        break;
                    case TaskPadButtonType.TaskPad:
                        {
                            int id = 0;
                            // For TaskPad buttons, the command text holds the target pad ID as an
                            // integer. Non-numeric text, missing pads, and custom-button or
                            // register-default pads are ignored.
                            if (int.TryParse(cmd, out id))
                            {
                                ITaskPad taskPad = Transaction.TaskPad_GetById(id);
                                if (taskPad != null && !taskPad.IsCustomButton && !taskPad.IsRegisterDefault)
                                {
                                    // The current pad is pushed before switching so GoBack can
                                    // restore it. Raising CanExecuteChanged re-enables the Back
                                    // and Home buttons.
                                    previousTaskPad.Push(this.TaskPad);
                                    this.TaskPad = taskPad;
                                    GoBackCommand.RaiseCanExecuteChanged();
                                    GoHomeCommand.RaiseCanExecuteChanged();
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                IsBusy = false;
                //KB:13047
                TransactionViewModel.TransactionView_Focus();
            }
        }

        void ExecuteGoBackCommand()
        {
            // Pop throws on an empty stack, so this relies on CanExecuteGoBackCommand having been
            // checked first.
            this.TaskPad = previousTaskPad.Pop();

            GoBackCommand.RaiseCanExecuteChanged();
            GoHomeCommand.RaiseCanExecuteChanged();
            //KB:13047
            TransactionViewModel.TransactionView_Focus();
        }
        bool CanExecuteGoBackCommand()
        {
            return previousTaskPad.Count > 0;
        }
        void ExecuteGoHomeCommand()
        {
            // Enumerating a Stack starts from the top, so Last() yields the earliest pushed pad.
            // For example, after navigating home→A→B the stack holds A on top of home, and Last()
            // returns home.
            this.TaskPad = previousTaskPad.Last();
            previousTaskPad.Clear();
            GoBackCommand.RaiseCanExecuteChanged();
            GoHomeCommand.RaiseCanExecuteChanged();
            //KB:13047
            TransactionViewModel.TransactionView_Focus();
        }
        bool CanExecuteGoHomeCommand()
        {
            return previousTaskPad.Count > 0;
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; NotifyPropertyChanged("IsBusy"); }
        }

        /// <summary>
        /// The cashier the navigation history belongs to, compared by reference in Init.
        /// </summary>
        private ICashier _currentCasher;
    }
}
