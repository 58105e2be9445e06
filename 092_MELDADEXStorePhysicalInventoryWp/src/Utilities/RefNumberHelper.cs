/*
 * Builds the next reference number from the highest physical inventory Id, as a zero-padded
 * seven-digit string.
 */
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using System;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities
{
    public static class RefNumberHelper
    {
        public static string GenerateRefNumber()
        {
            PhysicalInventoryModel phyModel = MainFactory.Instance.GetMaxIdPhysicalInventory();
            string refnumber = string.Empty; 
            if (phyModel != null)
            {
                // Convert.ToInt32 throws if the Id text is not a valid int.
                string packidMax = Convert.ToString(phyModel.Id) == "" ? "0" : Convert.ToString(phyModel.Id);

                int newPackid = Convert.ToInt32(packidMax) + 1;

                // Pads to seven digits. Example: max Id 41 gives 42, and then "0000042". Numbers
                // of seven or more digits get no padding.
                for (int i = newPackid.ToString().Length; i < 7; i++)
                {
                    refnumber += "0";
                }

                refnumber += newPackid;
            }
            else
            {
                // With no existing inventory, numbering starts at 1.
                refnumber = "0000001";
            }
            return refnumber;
        }
    }
}
