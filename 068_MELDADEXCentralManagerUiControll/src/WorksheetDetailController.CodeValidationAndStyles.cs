/*
 * Checks codes entered for a worksheet against stored purchasers, shipping methods and pay terms,
 * and holds labels for numbered styles. Each validator awaits its injected query by code and
 * returns true only when a record comes back with a nonzero ID; the three share no state and can
 * be called in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMS.BO;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.Central.Manager.UiControllers
{
    public partial class WorksheetDetailController
    {
        public async Task<bool> ValidatingPurchaserCode(string purchaserCode)
        {
            var result = await _purchaserQueries.GetPurchaserByCode(purchaserCode);
            // Null and an ID of 0 both mean no match, so a default record with ID 0 fails
            // validation just as a missing one does.
            if (result == null || result.ID == 0)
            {
                return false;
            }
            return true;
        }

        public async Task<bool> ValidatingShippingMethodsCode(string code)
        {
            var result = await _shippingMethodsQueries.GetShippingMethodsByCode(code);
            if (result == null || result.ID == 0)
            {
                return false;
            }
            return true;
        }
        public async Task<bool> ValidatingPayTermCode(string code)
        {
            var result = await _payTermQueries.GetPayTermByCode(code);
            if (result == null || result.ID == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The initializer calls Add for each pair, so a repeated key would throw when the class is
        /// first initialized; the table is static, so all instances share it.
        /// </summary>
        private static readonly IDictionary<int, string> KnownStyles = new Dictionary<int, string>
        {
            { 251, "Style 251: Update Inventory - Item Prices" },
            { 252, "Style 252: Update Inventory - Matrix Item Prices" },
            { 303, "Style 303: Change Item Ordering Info" },
            { 304, "Style 304: Change Item Prices (Regular)" },
            { 320, "Style 320: Adjust Item Sales Tax" },
            { 330, "Style 330: Inventory Transfer" },
            { 340, "Style 340: PO Planner" },
            { 351, "Style 351: Update Inventory - Change Item Prices, Cost (Regular)" },
            { 200, "Style 200: Supplier Wizard" },
            { 501, "Style 501: Request a full item count" },
            { 321, "Style 321: Change Item Block Sales" },
            { 322, "Style 322: Change Item Discounts" },
        };
    }
}
