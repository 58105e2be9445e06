/*
 * MEF-exported controller that chooses which panel fills the task pad area when a cashier logs in.
 * The constructor subscribes to the login-success event. On each login, it looks up the cashier's
 * task pad and, if that pad is marked register-default, the current register's pad instead.
 * Depending on the result, it assigns either the custom button view or the task pad view to
 * TransactionViewModel.TaskPadContent. The task pad view is initialized before it is returned, so
 * its view model reloads for the new cashier.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.TaskPad.Views;
using System.ComponentModel.Composition;
using System.Windows;

namespace SelneRia.POS.Views.TaskPad
{
    [Export(typeof(ITaskPadController)), ExtensionMetadata(
        "TaskPadController",
        "The controller for Taskpad Panel",
        "SelneRia",
        "FF9DD939-8983-46FF-9AEE-2DA8A821B8A0",
        1, 0, 1
        )]
    public class TaskPadController : UIBase, ITaskPadController
    {
        UIElement customButtonView;
        UIElement taskPadView;
        public TaskPadController()
        {
            // If Transaction is null at construction, no handler is attached and this controller
            // never switches the content.
            if (Transaction != null)
            {
                Transaction.SecurityEvent_LoginSuccess += Transaction_SecurityEvent_LoginSuccess;
            }
        }
        /// <summary>
        /// TaskPad view
        /// </summary>
        public UIElement TaskPadView
        {
            get
            {
                // Each view is created once and reused across logins, so its view model keeps
                // state from one cashier to the next.
                if (taskPadView == null)
                {
                    taskPadView = new TaskPadView();
                }
                return taskPadView;
            }
        }
        /// <summary>
        /// Custom Buton View
        /// </summary>
        public UIElement CustomButtonView
        {
            get
            {
                if (customButtonView == null)
                {
                    customButtonView = new CustomButtonView();
                }
                return customButtonView;
            }
        }
        UIElement GetTheContent()
        {
            ICashier cashier = TransactionViewModel.Cashier;
            ITaskPad taskPad = Transaction.TaskPad_GetById(cashier.POSTaskpad);
            if (taskPad == null)
            {
                return CustomButtonView;
            }
            else
            {
                // A register-default pad redirects the lookup to the register's pad. If no
                // register is found, taskPad stays the register-default pad and falls through to
                // the custom button view below.
                if (taskPad.IsRegisterDefault)
                {
                    IRegister register = Transaction.Register_GetByNumer(RHSettingsBase.RegisterNumber);
                    if (register != null)
                    {
                        taskPad = Transaction.TaskPad_GetById(register.POSTaskpad);
                    }
                }
                // Missing pads, custom-button pads, and a register pad that is itself
                // register-default all show the custom button view.
                if (taskPad == null || taskPad.IsCustomButton || taskPad.IsRegisterDefault)
                {
                    return CustomButtonView;
                }
                else
                {
                    (TaskPadView as TaskPadView).Init();
                    return TaskPadView;
                }
            }
        }


        void Transaction_SecurityEvent_LoginSuccess(ICashier cashier)
        {
            TransactionViewModel.TaskPadContent = GetTheContent();
        }

        
    }
}
