/*
 * Loads registers joined with their optional RegisterExt row and turns raw columns into
 * ready-to-use settings. The queries for lookups by number, by ID and for all registers use the
 * same LEFT OUTER JOIN, so a register without extended data is still found. FinalizeModel maps the
 * numeric printer options to PrinterOptions values and journal flags. It also loads the POS
 * profile, parses scale and NET display settings from the ExtendedData XML, and fetches the NET
 * display channel.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.Data.SqlClient;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class RegisterFactory : FactoryBase<IRegister, RegisterModel>,
                                     IRegisterFactory
    {
        private RegisterFactory() { }

        private static IRegisterFactory instance;
        public static IRegisterFactory Instance
        {
            get
            {
                if (instance == null) instance = new RegisterFactory();
                return instance;
            }
        }

        protected override string TableName { get { return "Register"; } }

        /// <summary>
        /// TOP(1) returns one register even if several rows share the Number, and the LEFT OUTER
        /// JOIN leaves the RegisterExt columns null for a register with no extension row.
        /// </summary>
        private const string SQL_SELECT_REGISTER_BYNUMBER = @"SELECT TOP(1) Register.*, RegisterExt.*
            FROM Register LEFT OUTER JOIN
              RegisterExt ON Register.ID = RegisterExt.RegisterID WHERE [Number]=@Number";
        /// <summary>
        /// Возвращает информацию о регистраторе с указанным номером.
        /// </summary>
        /// <param name="number">Номер регистратора.</param>
        /// <returns></returns>
        public IRegister GetByNumber(int number)
        {
            var cmd = new SqlCommand(SQL_SELECT_REGISTER_BYNUMBER);
            cmd.Parameters.AddWithValue("@Number", number);

            return OnGetFirstModel(cmd, true);
        }

        protected override string GenerateGetModelByIDQuery()
        {
            return "SELECT TOP(1) Register.*, RegisterExt.* FROM Register LEFT OUTER JOIN " +
                   "RegisterExt ON Register.ID = RegisterExt.RegisterID WHERE Register.[ID]={0}";
        }
        protected override string GenerateGetAllModelQuery()
        {
            return "SELECT Register.*, RegisterExt.* FROM Register LEFT OUTER JOIN " +
                   "RegisterExt ON Register.ID = RegisterExt.RegisterID";
        }

        protected override IRegister OnGetByID(object id)
        {
            var cmd = new SqlCommand(string.Format(GetModelByIDQuery, "@ID"));
            // A null id is sent as DBNull, and under default ANSI NULL settings ID = NULL matches
            // no row.
            cmd.Parameters.AddWithValue("@ID", id ?? DBNull.Value);
            return OnGetFirstModel(cmd, true);
        }

        protected override void FinalizeModel(IRegister model)
        {
            // There is nothing to finalize for a missing register.
            if (model == null) return;

            #region [.printer 1.]
            // определяем правила использования принтера 1
            if (model.Printer1Options == 0)
                model.Printer1OptionsEnum = PrinterOptions.PrintForNonEmptySaleReturn;
            else
            {
                // Printer option codes: 0 maps to PrintForNonEmptySaleReturn and 1 to 3 are cast
                // directly. A code of 4 or more also sets JournalReceipt1 and is shifted back into
                // range: 4 becomes 4 - 3 = 1, 5 becomes 5 - 4 = 1, 6 becomes 2 and 7 becomes 3.
                if (model.Printer1Options < 4)
                    model.Printer1OptionsEnum = (PrinterOptions)model.Printer1Options;
                else
                {
                    if (model.Printer1Options == 4)
                    {
                        model.JournalReceipt1 = true;
                        model.Printer1OptionsEnum = (PrinterOptions)(model.Printer1Options - 3);
                    }
                    else
                    {
                        model.JournalReceipt1 = true;
                        model.Printer1OptionsEnum = (PrinterOptions)(model.Printer1Options - 4);
                    }
                }
            }
            #endregion
            #region [.printer 2.]
            // определяем правила использования принтера 2
            if (model.Printer2Options == 0)
                model.Printer2OptionsEnum = PrinterOptions.PrintForNonEmptySaleReturn;
            else
            {
                // Printer 2 uses the same mapping and sets JournalReceipt2 for codes of 4 and
                // above; for example, 6 gives JournalReceipt2 = true and option 2.
                if (model.Printer2Options < 4)
                    model.Printer2OptionsEnum = (PrinterOptions)model.Printer2Options;
                else
                {
                    if (model.Printer2Options == 4)
                    {
                        model.JournalReceipt2 = true;
                        model.Printer2OptionsEnum = (PrinterOptions)(model.Printer2Options - 3);
                    }
                    else
                    {
                        model.JournalReceipt2 = true;
                        model.Printer2OptionsEnum = (PrinterOptions)(model.Printer2Options - 4);
                    }
                }
            }
            #endregion          
            #region [.gift printer 1.]
            // определяем правила использования принтера 1, который помечен как подарочный
            if (model.Printer1GiftOptions == 0)
                model.PrinterGift1OptionsEnum = PrinterOptions.PrintForNonEmptySaleReturn;
            else
            {
                // Gift printers take only codes below 4; a code of 4 or more leaves
                // PrinterGift1OptionsEnum unchanged and sets no journal flag.
                if (model.Printer1GiftOptions < 4)
                    model.PrinterGift1OptionsEnum = (PrinterOptions)model.Printer1GiftOptions;
            }
            #endregion
            #region [.gift printer 2.]
            // определяем правила использования принтера 2, который помечен как подарочный
            if (model.Printer2GiftOptions == 0)
                model.PrinterGift2OptionsEnum = PrinterOptions.PrintForNonEmptySaleReturn;
            else
            {
                // Same rule as gift printer 1.
                if (model.Printer2GiftOptions < 4)
                    model.PrinterGift2OptionsEnum = (PrinterOptions)model.Printer2GiftOptions;
            }
            #endregion
            //фискальный режим работы регистра
            model.POSProfile = new POSProfileFactory().POSProfile_GetByRegisterID(model.ID);

            #region[.extended data.]
            // ExtendedData is optional XML; when it is empty or XmlHelper returns no document, the
            // scale and NET display settings keep their existing values.
            if (!string.IsNullOrEmpty(model.ExtendedData))
            {
                var xmlDoc = XmlHelper.GetXmlDocument(model.ExtendedData);
                if (xmlDoc != null)
                {
                    // пытаемся получить данные весов
                    var value = XmlHelper.GetAttributeValue(xmlDoc, "ExtendedData", "Scale", "MaxScaleCapacity");
                    double maxScaleCapVal;
                    // MaxScaleCapacity changes only when the attribute parses as a double under
                    // the current culture; otherwise it keeps its prior value.
                    if (!string.IsNullOrEmpty(value)
                        && double.TryParse(value, out maxScaleCapVal)) model.MaxScaleCapacity = maxScaleCapVal;

                    value = XmlHelper.GetAttributeValue(xmlDoc, "ExtendedData", "Scale", "IsAsyncWeightScale");
                    if (!string.IsNullOrEmpty(value))
                    {
                        ITransaction transaction = null;
                        // IsAsyncWeightScale is not stored on the register model but pushed to the
                        // registered ITransaction service, so finalizing a register changes that
                        // shared service. With no service registered, or a value that does not
                        // parse as a bool, nothing happens.
                        if (ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
                        {
                            transaction = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
                            bool isAsyncWeightScale;
                            if (bool.TryParse(value, out isAsyncWeightScale)) transaction.IsAsyncWeightScale = isAsyncWeightScale;
                        }
                    }

                    // настройки для отображения чека на NET дисплее
                    model.ShowReceipt = GetExtendedValue<bool?>(xmlDoc, "ExtendedData", "ShowReceiptNetDisplay", "Show") ?? default(bool);
                    // Like ShowReceipt above, a null from GetExtendedValue falls back to the
                    // default, here the default NetDisplayReceiptPositions value.
                    model.ReceiptPosition = GetExtendedValue<NetDisplayReceiptPositions?>(xmlDoc, "ExtendedData", "ShowReceiptNetDisplay", "Position") ?? default(NetDisplayReceiptPositions);
                }
            }
            #endregion
            // получаем канал NET-Дисплея
            if (model.ChannelID != default(int)) model.NetDisplayChannel = NetDisplayChannelFactory.Instance.GetByID(model.ChannelID);
        }
    }
}
