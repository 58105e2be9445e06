/*
 * Serves as a base for editor dialogs over one model type T and adds lazy access to the shared
 * LoyaltyTransactionModel. The instance is resolved from ModelHelper.ServiceProvider on first read
 * and cached, and reading it before that type is registered throws. Unlike ManagerViewModelBase,
 * it neither subscribes to data reloads nor sets an editable flag.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Commands;
using System;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public abstract class ManagerEditorDialogViewModelBase<T> : EditorDialogViewModelBase<T> where T : class, IModel
    {

        public ManagerEditorDialogViewModelBase(IDialogView view) : base(view)
        {            
        }



        private LoyaltyTransactionModel loyaltyTransactionModel;
        public LoyaltyTransactionModel LoyaltyTransactionModel
        {
            get
            {
                if (loyaltyTransactionModel == null)
                {
                    if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
                    {
                        // The as-cast gives null if the registered service is not a
                        // LoyaltyTransactionModel, and a null field is resolved again on the next
                        // read.
                        loyaltyTransactionModel = ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel;
                    }
                    else
                    {
                        throw new Exception("The LoyaltyTransactionModel have not registered yet.");
                    }
                }
                return loyaltyTransactionModel;
            }
        }
    }
}
