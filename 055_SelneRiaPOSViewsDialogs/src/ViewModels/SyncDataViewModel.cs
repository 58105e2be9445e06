/*
 * Shows progress while the offline database is rebuilt, or while offline data is transferred to
 * the primary database and the offline copy is then rebuilt. The constructor subscribes to the
 * IOffline progress events when that service is registered. OnInit chooses the mode from
 * InitSyncDataControlArgs and starts the work on a background task. The event handlers move Value
 * and CurrentProgressContent forward. When the last table index arrives, they enable Cancel and
 * execute it, which closes the dialog. Cancel stays disabled until that point, a failure, or an
 * empty table list. OnDispose removes the subscriptions.
 */
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class SyncDataViewModel : RHDialogViewModelBase
    {
        public SyncDataViewModel()
        {
            if (ServiceProvider.IsRegistered(typeof(IOffline))) // Only network version require this service
            {
                Offline = (IOffline)ServiceProvider.GetService(typeof(IOffline));
                Offline.OfflineEvent_SyncProgressChanged -= Offline_OfflineEvent_SyncProgressChanged;
                Offline.OfflineEvent_TranferDataProgressChanged -= Offline_OfflineEvent_TranferDataProgressChanged;
                Offline.OfflineEvent_SyncProgressChanged += Offline_OfflineEvent_SyncProgressChanged;
                Offline.OfflineEvent_TranferDataProgressChanged += Offline_OfflineEvent_TranferDataProgressChanged;
            }
        }

        public IOffline Offline { get; set; }

        #region Properties
        /// <summary>
        /// True only when Transaction_Change is above zero. A change of 0 gives false.
        /// </summary>
        public bool IsCashVisibility
        {
            get
            {
                return Transaction.Transaction_Change > 0;
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }

            set
            {
                if (_status != value)
                {
                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        public int MaxValue
        {
            get
            {
                return _maxValue;
            }

            set
            {
                if (_maxValue != value)
                {
                    _maxValue = value;
                    NotifyPropertyChanged("MaxValue");
                }
            }
        }

        public int Value
        {
            get
            {
                return _value;
            }

            set
            {
                if (_value != value)
                {
                    _value = value;
                    NotifyPropertyChanged("Value");
                }
            }
        }

        public string CurrentProgressContent
        {
            get
            {
                return _currentProgressContent;
            }

            set
            {
                if (_currentProgressContent != value)
                {
                    _currentProgressContent = value;
                    NotifyPropertyChanged("CurrentProgressContent");
                }
            }
        }

        #endregion

        #region Handles

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            InitSyncDataControlArgs initArgs = argument as InitSyncDataControlArgs;
            if (initArgs != null)
            {
                this.isMakeOfflineDatabase = initArgs.IsMakeOfflineDatabase;
            }
            // Starting from 0 means that when there is nothing to sync, the range is empty and the
            // dialog only enables Cancel.
            this.MaxValue = 0;
            if (this.isMakeOfflineDatabase)
            {
                this.Status = "Synchronize Offline Database";

                // An empty or null table list means there is no work to do. Cancel is enabled, and
                // requery is forced so the button becomes usable at once.
                if (Offline.TableSyncNameList == null || !Offline.TableSyncNameList.Any())
                {
                    _canCancel = true;
                    CommandManager.InvalidateRequerySuggested();
                    return;
                }
                else
                {
                    // The sync handler closes the dialog when it reports index MaxValue - 1. With
                    // 5 tables, for example, it closes at index 4.
                    MaxValue = Offline.TableSyncNameList.Length;
                }
                // The tables are cleared on the calling thread before the rebuild starts in the
                // background.
                Offline.DeleteAllTablesOfOfflineDatabase();
                // The continuation runs only if the rebuild faults. It enables Cancel, then
                // requeries and logs the exception through the UI dispatcher. On success, the
                // progress handler closes the dialog.
                Task.Factory.StartNew(() =>
                    {
                        return Offline.MakeOfflineDatabase();
                    })
                    .ContinueWith((tsk) =>
                    {
                        _canCancel = true;
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            CommandManager.InvalidateRequerySuggested();
                            Logger.WriteException(tsk.Exception);
                        });
                    }, TaskContinuationOptions.OnlyOnFaulted);
            }
            else
            {
                this.Status = "Transfer Offline Database to Primary Database";
                if (Offline.TableTranferSyncNameList == null || !Offline.TableTranferSyncNameList.Any())
                {
                    _canCancel = true;
                    CommandManager.InvalidateRequerySuggested();
                    return;
                }
                else
                {
                    // The transfer range is the transfer table count plus one. With 3 transfer
                    // tables, MaxValue is 4.
                    MaxValue = Offline.TableTranferSyncNameList.Length + 1;
                }

                Task.Factory.StartNew(() =>
                    {
                        return Offline.SyncDatabase();

                    }).ContinueWith((b) =>
                    {
                        // A false result from SyncDatabase stops here. Cancel is enabled, and the
                        // offline database is not rebuilt.
                        if (!b.Result)
                        {
                            _canCancel = true;
                            Application.Current.Dispatcher.Invoke(() => CommandManager.InvalidateRequerySuggested());
                            return;
                        }
                        // Setting 0 first makes the setter raise a change even when the sync table
                        // count equals the transfer range. The second phase then runs on the
                        // background thread.
                        this.MaxValue = 0;
                        this.MaxValue = Offline.TableSyncNameList.Length;
                        this.Status = "Synchronize Offline Database";
                        Offline.DeleteAllTablesOfOfflineDatabase();
                        Offline.MakeOfflineDatabase();
                    }).ContinueWith((tsk) =>
                    {
                        _canCancel = true;
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            CommandManager.InvalidateRequerySuggested();
                            Logger.WriteException(tsk.Exception);
                        });
                    }, TaskContinuationOptions.OnlyOnFaulted);

            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            if (Offline != null)
            {
                Offline.OfflineEvent_SyncProgressChanged -= Offline_OfflineEvent_SyncProgressChanged;
                Offline.OfflineEvent_TranferDataProgressChanged -= Offline_OfflineEvent_TranferDataProgressChanged;
            }
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            this.Close(false);
        }

        /// <summary>
        /// The Cancel button is enabled only after _canCancel is set by completion, failure or an
        /// empty table list.
        /// </summary>
        protected override bool OnCanExecuteCancelCommand(object parameter)
        {
            return _canCancel;
        }

        #region Private

        private void Offline_OfflineEvent_TranferDataProgressChanged(string value)
        {
            // Each event blocks the thread that raised it for 100 ms before updating the bindings.
            Thread.Sleep(100);
            // Transfer progress is counted by increments, and the event's string is used only as
            // the displayed text.
            Value++;
            CurrentProgressContent = value;
        }

        private void Offline_OfflineEvent_SyncProgressChanged(int value)
        {
            Thread.Sleep(100);
            // The integer is an index into TableSyncNameList, and a negative value clears the
            // text.
            Value = value;
            if (Offline == null || Value < 0)
            {
                CurrentProgressContent = string.Empty;
            }
            else
            {
                CurrentProgressContent = Offline.TableSyncNameList[Value];
            }
            // With MaxValue 5, the event for index 4 enables Cancel and executes it, closing the
            // dialog with false.
            if (Value == MaxValue - 1)
            {
                _canCancel = true;
                CommandManager.InvalidateRequerySuggested();
                CancelCommand.Execute(null);
            }
        }
        #endregion
        #endregion

        #region Fields
        private int _value;
        /// <summary>
        /// Defaults to false, so an argument that is not InitSyncDataControlArgs selects the
        /// transfer mode.
        /// </summary>
        private bool isMakeOfflineDatabase;
        private string _currentProgressContent;
        private string _status;
        private int _maxValue;
        private bool _canCancel;
        #endregion
    }
}
