/*
 * Records WAM details of the running POS on the registered transaction. PopulateWAM takes the
 * region from the POS profile, and GetWAMVersion maps that region to an assembly file name and
 * certificate text. GetWAMVersion then loads the file to read its version and hashes it with MD5.
 * The file name and hash reach the transaction only for UK and EU, which also copy the scale
 * maker, year and serial number from the profile. A file that cannot be loaded shows an error box
 * and requests shutdown with exit code 1.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows;

namespace SelneRia.POS.Helpers
{
    public class WAMHelper
    {
        /// <summary>
        /// Shared registry from which the transaction is resolved.
        /// </summary>
        private ServiceProvider _serviceProvider = ServiceProvider.Instance;

        /// <summary>
        /// Must be set before GetWAMVersion runs, because that method writes the UK and EU scale
        /// details straight onto it.
        /// </summary>
        private ITransaction Transaction;

        #region US
        private const string WAM_ASSEMBLY_US = "SelneRia.POS.WAM.US.dll";
        private const string WAM_NTEP_US = "NTEP CC-17-155";
        private const string WAM_CHECKSUM_US = "06fbe61d41ce1b04a6490dae512a2354";
        #endregion

        #region UK
        private const string WAM_ASSEMBLY_UK = "SelneRia.POS.WAM.UK.dll";
        private const string WAM_NTEP_UK = "GB-1681";
        private const string WAM_CHECKSUM_UK = "a87f86fb918a97d06199f0f54a265c0f";
        #endregion

        #region AU
        private const string WAM_ASSEMBLY_AU = "SelneRia.POS.WAM.AU.dll";
        private const string WAM_NTEP_AU = "UNKNOWN";
        private const string WAM_CHECKSUM_AU = "d47f01bbdb96349616bda7890ad2bc86";
        #endregion

        #region EU
        //for EU standard
        private const string WAM_NTEP_EU = "Parts Certificate Number: S-PC-C901363";
        private const string WAM_ASSEMBLY_EU = "SelneRia.POS.WAM.EU.dll";
        private const string WAM_CHECKSUM_EU = "a87f86fb918a97d06199f0f54a265c0f";
        #endregion

        /// <summary>
        /// Method to populate WAM Properties to Transaction
        /// </summary>
        public void PopulateWAM()
        {
            if (_serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                Transaction = (ITransaction)_serviceProvider.GetService(typeof(ITransaction));
            }              
            string wamVersion = string.Empty;
            string wamCheckSum = string.Empty;
            string wamNTEP = string.Empty;
            string wamAssembly = string.Empty;

            Transaction.WAM_Region = Transaction.POSProfile.WAM_Region;
          
            // Fields the region does not fill come back empty. For US and AU the checksum and
            // assembly name are blanked, so those transactions record only version and certificate
            // text.
            GetWAMVersion(Transaction.WAM_Region, out wamVersion, out wamCheckSum, out wamNTEP, out wamAssembly);

            Transaction.WAM_Version = wamVersion;
            Transaction.WAM_NTEPValue = wamNTEP;
            Transaction.WAM_Assembly = wamAssembly;

            switch (Transaction.WAM_Region)
            {
                // EU records the hash computed from the loaded file.
                case WAMRegion.EU:
                    Transaction.WAM_Checksum = wamCheckSum;
                    break;
                default:
                    Transaction.WAM_Checksum = wamCheckSum;
                    break;
            }            
        }
       
        /// <summary>
        /// Method to get the WAM version, checksum of WAM assembly
        /// </summary>
        /// <param name="wamRegion">WAM region</param>
        /// <param name="version">returns the string value of WAM assembly - version</param>
        /// <param name="hashcode">returns the string value of WAM assembly - check sum</param>
        private void GetWAMVersion(WAMRegion wamRegion, out string version, out string hashcode, out string ntepValue, out string assembly)
        {
            // Outputs start empty, so a region with no case below reaches the load with an empty
            // file name and lands in the catch.
            version = string.Empty;
            hashcode = string.Empty;
            ntepValue = string.Empty;
            Assembly WAMsssembly = null;
            assembly = string.Empty;
            switch (wamRegion)
            {
                case WAMRegion.US:
                    assembly = WAM_ASSEMBLY_US;
                    ntepValue = WAM_NTEP_US;
                    break;
                case WAMRegion.UK:
                    assembly = WAM_ASSEMBLY_UK;
                    ntepValue = WAM_NTEP_UK;
                    Transaction.WAM_ScaleManufactureName = Transaction.POSProfile.WAM_ScaleManufactureName;
                    Transaction.WAM_ScaleManufactureYear = Transaction.POSProfile.WAM_ScaleManufactureYear;
                    Transaction.WAM_ScaleSerialNumber = Transaction.POSProfile.WAM_ScaleSerialNumber;
                    break;
                case WAMRegion.AU:
                    assembly = WAM_ASSEMBLY_AU;
                    ntepValue = WAM_NTEP_AU;
                    break;
                case WAMRegion.EU:
                    assembly = WAM_ASSEMBLY_EU;
                    ntepValue = WAM_NTEP_EU;
                    Transaction.WAM_ScaleManufactureName = Transaction.POSProfile.WAM_ScaleManufactureName;
                    Transaction.WAM_ScaleManufactureYear = Transaction.POSProfile.WAM_ScaleManufactureYear;
                    Transaction.WAM_ScaleSerialNumber = Transaction.POSProfile.WAM_ScaleSerialNumber;                  
                    break;
            }

            try
            {
                // LoadFrom resolves a relative file name against the current directory, and
                // GetAssemblyFileHashCode opens the same relative path.
                WAMsssembly = Assembly.LoadFrom(assembly);
            }
            catch
            {
                // Shutdown only starts closing the application; control continues here, the
                // assembly stays null, and version and hashcode stay empty.
                MessageBox.Show("Cannot load WAM assembly", "WAM Error", MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown(1);

            }
            if (WAMsssembly != null)
            {
                // The version comes from the assembly identity, shown as four dot-separated
                // numbers such as 1.2.0.0.
                version = WAMsssembly.GetName().Version.ToString();
                hashcode = GetAssemblyFileHashCode(assembly);

            }
            // Runs after hashing, so only UK and EU carry a file name and checksum back to the
            // caller.
            if (wamRegion != WAMRegion.UK && wamRegion != WAMRegion.EU)
            {
                hashcode = string.Empty;
                assembly = string.Empty;
            }
        }
       

        /// <summary>
        /// Method to get the assembly check sum value
        /// </summary>
        /// <param name="assemblyName">String value for region assembly file</param>
        /// <returns>Return the hash code value</returns>
        private string GetAssemblyFileHashCode(string assemblyName)
        {
            // The MD5 digest of the raw file bytes is 16 bytes, which BytesToString renders as 32
            // lowercase hex characters.
            var md5 = MD5.Create();
            byte[] hashcodeinbytes;
            using (var stream = File.OpenRead(assemblyName))
            {
                hashcodeinbytes = md5.ComputeHash(stream);
            }

            return BytesToString(hashcodeinbytes);
        }      
        
        /// <summary>
        /// Writes two lowercase hex digits per byte, in order: bytes 0x0A and 0xFF give "0aff", and
        /// an empty array gives an empty string.
        /// </summary>
        private string BytesToString(byte[] bytes)
        {
            string hash = "";
            foreach (byte b in bytes) hash += b.ToString("x2");
            return hash;
        }
    }
}
