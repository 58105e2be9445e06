/*
 * Backs a dialog that collects an optional date range for a journal lookup and hands it back as
 * the dialog result. Validation rejects a FromDate later than ToDate, and the OK command stays
 * disabled while any error exists; notifying either date also notifies the other, so both fields
 * are revalidated together.
 */
using System;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Resources;
using System.ComponentModel.Composition;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class LookupJournalViewModel : ValidatableViewModelBase
    {
        #region Properties and Fields

        private DateTime? fromDate;
        public DateTime? FromDate
        {
            get { return fromDate; }
            set
            {
                if (fromDate != value)
                {
                    fromDate = value;
                    NotifyPropertyChanged("FromDate");
                }
            }
        }

        private DateTime? toDate;
        public DateTime? ToDate
        {
            get { return toDate; }
            set
            {
                if (toDate != value)
                {
                    toDate = value;
                    NotifyPropertyChanged("ToDate");
                }
            }
        }

        private InitLookupJournalDialogArgument argument;
        #endregion

        #region Overriden Methods

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // Kept so OK can return the same argument object, filled in; any other argument type
            // leaves this null.
            this.argument = argument as InitLookupJournalDialogArgument;
        }

        protected override void OnExecuteOkCommand(object parameter)
        {
            base.OnExecuteOkCommand(parameter);

            // Falls back to a fresh argument, so OK always closes with a populated
            // InitLookupJournalDialogArgument.
            if (argument == null) argument = new InitLookupJournalDialogArgument();
            argument.FromDate = FromDate;
            argument.ToDate = ToDate;

            Close(argument);
        }

        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return !this.HasError();
        }

        protected override string OnValidate(string propertyName)
        {
            // Errors from base validation take precedence over the range check.
            string errorMessage = base.OnValidate(propertyName);
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                return errorMessage;
            }

            if (propertyName == "FromDate" || propertyName == "ToDate")
            {
                // Either date may be empty; only two set dates out of order fail, for example From
                // on the 10th and To on the 9th.
                if (FromDate.HasValue && ToDate.HasValue && FromDate > ToDate)
                {
                    return Strings.LookupJournal_Invalid_Date;
                }
            }

            return string.Empty;
        }

        protected override void NotifyPropertyChanged(string propertyName)
        {
            base.NotifyPropertyChanged(propertyName);

            if (propertyName == "FromDate")
            {
                // Calls the base version directly; calling this override instead would bounce
                // between the two names without end.
                base.NotifyPropertyChanged("ToDate");
            }
            else if (propertyName == "ToDate")
            {
                base.NotifyPropertyChanged("FromDate");
            }
        }
        #endregion
    }

}
