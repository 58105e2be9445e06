/*
 * Modal RadWindow that runs a caller-supplied action on a BackgroundWorker and shows its progress.
 * The caller assigns OnDoWork, and optionally subscribes OnCompleted, then calls StartWorker to
 * show the dialog. The worker's handlers are attached and the worker is started on Loaded, so
 * OnDoWork must be set before StartWorker. The action reports progress through the worker it
 * receives and should check CancellationPending. The cancel command asks for confirmation before
 * requesting cancellation. On completion, OnCompleted is raised and the dialog closes.
 */
using SelneRia.CustomExtension.Framework.UI;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Commands;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Common.UI.Controls
{
	public partial class ProgressDialog : RadWindow
	{
		public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register("ProgressValue", typeof(int), typeof(ProgressDialog), new PropertyMetadata(0));

		public static readonly DependencyProperty ProgressStatusProperty = DependencyProperty.Register("ProgressStatus", typeof(string), typeof(ProgressDialog), new PropertyMetadata(string.Empty));

		/// <summary>
		/// The default is true, so the bar shows indeterminate progress until the first report.
		/// </summary>
		public static readonly DependencyProperty IsIndeterminateProperty = DependencyProperty.Register("IsIndeterminate", typeof(bool), typeof(ProgressDialog), new PropertyMetadata(true));

		private DelegateCommand cancelCommand;

		private readonly BackgroundWorker worker;

		public event RunWorkerCompletedEventHandler OnCompleted;

		/// <summary>
		/// Runs inside DoWork on a background thread, so the action should report progress instead
		/// of touching UI elements.
		/// </summary>
		public Action<BackgroundWorker> OnDoWork;

		public ProgressDialog()
		{
			InitializeComponent();
			// Owner is null if the main window is not a ContentControl.
			this.Owner = System.Windows.Application.Current.MainWindow as ContentControl;
			this.Loaded += new RoutedEventHandler(ProgressDialog_Loaded);
			this.worker = new BackgroundWorker
			{
				WorkerReportsProgress = true,
				WorkerSupportsCancellation = true
			};
		}

		public int ProgressValue
		{
			get
			{
				return (int)GetValue(ProgressValueProperty);
			}
			set
			{
				SetValue(ProgressValueProperty, value);
			}
		}

		public string ProgressStatus
		{
			get
			{
				return (string)GetValue(ProgressStatusProperty);
			}
			set
			{
				SetValue(ProgressStatusProperty, value);
			}
		}

		public DelegateCommand CancelCommand
		{
			get
			{
				if (this.cancelCommand == null)
				{
					this.cancelCommand = new DelegateCommand(new Action<object>(this.ExecuteCancelCommand));
				}
				return this.cancelCommand;
			}
		}

		public bool IsIndeterminate
		{
			get
			{
				return (bool)GetValue(IsIndeterminateProperty);
			}
			set
			{
				SetValue(IsIndeterminateProperty, value);
			}
		}

		public void StartWorker()
		{
			this.ShowDialog();
		}

		private void ExecuteCancelCommand(object parameter)
		{
			// A second press while cancellation is pending only shows a prompt, so CancelAsync is
			// not requested twice.
			if (this.worker.CancellationPending)
			{
				MessageHelper.Promt(Strings.Manager_CancelingPromt);
				return;
			}
			bool? answer = MessageHelper.Confirm(Strings.Manager_CancelProgress, Strings.Manager_CancelProgressTitle);

			if (answer == true)
			{
				this.ProgressStatus = Strings.Manager_Canceling;
				this.worker.CancelAsync();
			}
		}

		private void ProgressDialog_Loaded(object sender, RoutedEventArgs e)
		{
			this.Unloaded += ProgressDialog_Unloaded;
			this.worker.ProgressChanged += Worker_ProgressChanged;
			this.worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
			this.worker.DoWork += Worker_DoWork;

			Dispatcher.CurrentDispatcher.DoEvents();

			this.worker.RunWorkerAsync();
		}

		private void ProgressDialog_Unloaded(object sender, RoutedEventArgs e)
		{
			this.worker.ProgressChanged -= Worker_ProgressChanged;
			this.worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
			this.worker.DoWork -= Worker_DoWork;
		}

		private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Every report needs a non-null UserState, since ToString is called on it. For
			// example, ReportProgress(-1, "Loading") gives an indeterminate bar at 0, while
			// ReportProgress(40, "Saving") gives a bar at 40.
			this.IsIndeterminate = e.ProgressPercentage < 0;
			this.ProgressValue = Math.Max(e.ProgressPercentage, 0);
			this.ProgressStatus = e.UserState.ToString();

			Dispatcher.CurrentDispatcher.DoEvents();
		}

		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			if (this.OnDoWork != null)
				this.OnDoWork(this.worker);

			// This is checked after the action returns, so a requested cancel marks the result as
			// cancelled even if the action ran to the end.
			if (this.worker.CancellationPending)
				e.Cancel = true;
		}

		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Handlers read e.Cancelled and e.Error to learn how the work ended.
			if (this.OnCompleted != null)
				this.OnCompleted(sender, e);

			this.Close();
		}
	}
}
