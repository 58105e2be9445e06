/*
 * Stores and loads VoucherFormatNumber rows through FactoryBase, behind a lazily created single
 * instance. GetByItemID returns the first row for an item, and inserts write the generated ID back
 * onto the model.
 */
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Service;

namespace SelneRia.POS.Models.Transaction.Factories
{
    class VoucherFormatNumberFactory : FactoryBase<IVoucherFormatNumber, VoucherFormatNumberModel>, IVoucherFormatNumberFactory
    {
        private const string SQL_SELECT_SINGLE_VFN_BY_ITEMID = "SELECT TOP(1) * FROM [VoucherFormatNumber] WHERE [ITEMID]=@ITEMID";

        private static IVoucherFormatNumberFactory instance;

        private VoucherFormatNumberFactory()
            : base()
        {
        }

        public static IVoucherFormatNumberFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new VoucherFormatNumberFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            get
            {
                return "VoucherFormatNumber";
            }
        }

        /// <summary>
        /// TOP(1) without ORDER BY means that, when several rows share the item ID, which one is
        /// returned is not fixed.
        /// </summary>
        public IVoucherFormatNumber GetByItemID(int itemId)
        {
            using (SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_SINGLE_VFN_BY_ITEMID))
            {
                sqlCommand.Parameters.AddWithValue("@ITEMID", itemId);

                return this.OnGetFirstModel(sqlCommand);
            }
        }

        /// <summary>
        /// Copies the value from the base insert into model.ID, so callers see the new ID on the
        /// object as well as in the return value.
        /// </summary>
        protected override int OnInsert(IVoucherFormatNumber model)
        {
            model.ID = base.OnInsert(model);
            return model.ID;
        }
    }
}
