using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;

using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Contracts.Extensions;

//namespaces of objects needed that are not already added

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.BaseDialogs;
using SelneRia.POS.Extensions.EReceipt.Views;

namespace SelneRia.POS.Extensions.EReceipt
{
    /// <summary>
    /// Represents a contract to Host eReceipt.
    /// </summary>
     
    [ExtensionMetadata("EReceiptController", "EReceipt Loader", "SelneRia", "1B8E98D0-0FF2-4506-ACB7-FEABB4F3EAC2", 1, 0, 0)]
    [ExportAttribute(typeof(IEReceipt))]
    public class EReceiptController : IEReceipt
    {
        // <summary>
        // Create a object of the Service Provider
        // </summary>
        private  ServiceProvider serviceProvider = null;
       
        // <summary>
        // Transaction object - used for accessing Transacion details
        // </summary>
        private ITransaction Transaction{ get; set; } = null;
        // <summary>
        // Transaction view model
        // </summary>
        private ITransactionViewModel TransactionViewModel { get; set; } = null;
        // <summary>
        // LayoutView MainWindow - used if access MainWindow by Extension need
        // </summary>
        private ILayoutView LayoutView { get; set; } = null;

        /// <summary>
        /// Resolves the transaction services from the shared provider and hooks the receipt dialog
        /// event. Any exception is logged rather than thrown, so a failed setup leaves the
        /// controller without the hook instead of breaking construction.
        /// </summary>
        private EReceiptController()
        {
            try
            {
                
                // <summary>
                // Registered Service Provider
                // </summary>	
                serviceProvider = ServiceProvider.Instance;

                
                //Check for registered service for Transaction
                if (serviceProvider.IsRegistered(typeof(SelneRia.POS.Core.Shared.Contracts.Models.ITransaction)))
                {
                    //Service registered, get an instance
                    Transaction = (ITransaction)serviceProvider.GetService((typeof(SelneRia.POS.Core.Shared.Contracts.Models.ITransaction)));
                }
                // This stays null when no transaction view model is registered. Nothing in this
                // class dereferences it.
                if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
                {
                    TransactionViewModel = (SelneRia.POS.Core.Shared.Contracts.ViewModels.ITransactionViewModel)serviceProvider.GetService(typeof(SelneRia.POS.Core.Shared.Contracts.ViewModels.ITransactionViewModel));
                }

                // The SMTP and email values are copied once, here. A settings change after
                // construction is not reflected in these properties.
                SMTPHost = SelneRia.POS.Core.Shared.RHSettings.SmtpHost;
                SMTPPort =SelneRia.POS.Core.Shared.RHSettings.SmtpPort;
                EmailFROM = SelneRia.POS.Core.Shared.RHSettings.EmailFrom;
                EmailSUBJ = SelneRia.POS.Core.Shared.RHSettings.EmailSubject;
                
                // The handler is subscribed only when eReceipt is on and a transaction service
                // exists. Otherwise this controller never shows the dialog.
                if ((SelneRia.POS.Core.Shared.RHSettings.UseEReceipt == true) && (Transaction != null))
                {
                    Transaction.TransactionEvent_InvokeEReceiptDialog += Transaction_TransactionEvent_InvokeEReceiptDialog;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex); 
            }
        }

        private void Transaction_TransactionEvent_Completed()
        {
        }

        private void Transaction_TransactionPostedBeforeEvent(object sender, CancelEventArgs e)
        {
        }

        private void Transaction_TransactionPosted(object sender, CancelEventArgs e)
        {
        }

        // <summary>
        // Triggered when the tender has been completed.
        // </summary>
        private void Transaction_TenderCompleted(ITenderEntry tender, EventArgs e)
        {
        }
        /// <summary>
        /// The transaction raises this when the sale needs the receipt choice. The cancel args are
        /// forwarded unchanged.
        /// </summary>
        private void Transaction_TransactionEvent_InvokeEReceiptDialog(object sender, CancelEventArgs e)
        {
            Display_EREceipt(e);
        }

        private void Display_EREceipt(CancelEventArgs e)
        {
            // The setting is checked again at show time, so turning eReceipt off after
            // subscription suppresses the dialog.
            if (SelneRia.POS.Core.Shared.RHSettings.UseEReceipt == true)
            {

                IeReceiptSendControl myReceiptScreen = null;
                SelneRia.POS.Core.BaseDialogs.RHDialog myReceiptDialog = new SelneRia.POS.Core.BaseDialogs.RHDialog();

                // One send control is shared across sales. The first call creates it and registers
                // it, and later calls get that same instance back.
                if (serviceProvider.IsRegistered(typeof(SelneRia.POS.Core.Shared.Contracts.Views.IeReceiptSendControl)))
                {
                    //Service registered, get an instance
                    myReceiptScreen = (SelneRia.POS.Core.Shared.Contracts.Views.IeReceiptSendControl)serviceProvider.GetService(typeof(SelneRia.POS.Core.Shared.Contracts.Views.IeReceiptSendControl));
                }
                else
                {
                    
                    myReceiptScreen = new eReceiptSendControl();

                    serviceProvider.RegisterService(typeof(SelneRia.POS.Core.Shared.Contracts.Views.IeReceiptSendControl), myReceiptScreen);


                }
                // Init builds a new view model each time, so the reused control reflects the
                // current transaction's customer and printers.
                myReceiptScreen.Init();

                ((IRHDialog)myReceiptDialog).ShowDialog((IRHControl)myReceiptScreen);
                bool? dialogShown = (bool?)((IRHDialog)myReceiptDialog).DialogResult;

            }

        }



        /// <summary>
        /// Gets or sets the SMTP host.
        /// </summary>
       
        public string SMTPHost { get; set; }
        
        /// <summary>
        /// Gets or sets the port for the SMTP host.
        /// </summary>
        
        public int SMTPPort { get; set; }
        
        /// <summary>
        /// Gets or sets the username for the SMTP host.
        /// </summary>
       
        public string SMTPUserName { get; set; }
        
        /// <summary>
        /// Gets or sets the password for the SMTP host.
        /// </summary>
       
        public string SMTPPassword { get; set; }
        
        /// <summary>
        /// Gets or sets the sent from email address for an email sent to a customer.
        /// </summary>
        
        public string EmailFROM { get; set; }
        
        /// <summary>
        /// Gets or sets the subject of the email sent to a customer.
        /// </summary>
       
        public string EmailSUBJ { get; set; }
        
        /// <summary>
        /// Gets or sets the service URL used to fetch an HTML from the BackOffice.
        /// </summary>
        
        public string ServiceURL { get; set; }
       
        /// <summary>
        /// Gets or sets the token to be used for authenticating the service URL
        /// </summary>
        
        public List<string> ServiceToken { get; set; }

    }
}
