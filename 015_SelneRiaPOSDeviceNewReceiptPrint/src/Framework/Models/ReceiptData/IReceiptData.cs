/*
 * Receipt data holds the transaction type and two variable collections. The template builder adds
 * SET values through AddParameter and checks TemporaryVariables before Variables when resolving a
 * name.
 */
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Models.Variables;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables;

namespace SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData
{
    public interface IReceiptData: IUIBase
    {
        TransactionType TransactionType { get; set; }

        VariableCollection Variables { get; }


        VariableCollection TemporaryVariables { get; }

        void AddParameter(string parameterName, object value);

        void AddTempParameter(IVariable variable);

        void RemoveTempParameter(string parameterName);
    }
}
