using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Receipt.Framework.Models.Variables;
using SelneRia.POS.Receipt.Models.Variables;

namespace SelneRia.POS.Receipt.Framework.Models.ReceiptData
{
    /// <summary>
    /// Receipt variables for templates. Lookups use lower-cased names and check TemporaryVariables
    /// before Variables. AddParameter receives the values of SET nodes.
    /// </summary>
    interface IReceiptData : IUIBase
    {
        TransactionType TransactionType
        {
            get;
            set;
        }

        VariableCollection Variables
        {
            get;
        }

        VariableCollection TemporaryVariables
        {
            get;
        }

        void AddParameter(string parameterName, object value);

        void AddTempParameter(IVariable variable);

        void RemoveTempParameter(string parameterName);
    }
}
