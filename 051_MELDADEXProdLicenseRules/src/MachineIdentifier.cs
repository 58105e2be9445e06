using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace MELDADEX.ProdLicense.Rules
{
    public class MachineIdentifier
    {
        /// <summary>
        /// This methods returns a unique ID based on the combination of processor ID, Hard disk Serial Number and
        /// Mother board ID 
        /// </summary>
        /// <returns></returns>
        public static string GetMachineID()
        {
            // Only the first object of each WMI class is used. If there is none, the part stays
            // empty, and an object whose property is null throws on ToString.
            string _processorID = string.Empty;
            foreach (ManagementObject Mo in new ManagementObjectSearcher("Select * from Win32_Processor").Get())
            {
                _processorID = Mo["processorID"].ToString();
                break;
            }

            string _HddSrNumber = string.Empty;
            foreach (ManagementObject Mo in new ManagementObjectSearcher("Select * from Win32_PhysicalMedia").Get())
            {
                _HddSrNumber = Mo["SerialNumber"].ToString();
                break;
            }

            // MotherBoard ID 
            string _MotherBoardID = string.Empty;
            foreach (ManagementObject Mo in new ManagementObjectSearcher("select * from win32_baseBoard").Get())
            {
                _MotherBoardID = Mo["serialNumber"].ToString();
                break;
            }
            MachineKey machineKey = new MachineKey
            {
                MotherBoardSerial = _MotherBoardID,
                ProcessorID = _processorID,
                HDDSerial = _HddSrNumber
            };

            // The hash covers the BinaryFormatter bytes, which include the type, member and
            // assembly names. Renaming MachineKey or its properties, or changing the assembly
            // identity, changes every machine ID.
            string result = GetMd5Hash(GetBytes(machineKey));

            return result;
        }

        /// <summary>
        /// This method returns a cryptographic MD5 hash for the byte sequence passed
        /// to the function.
        /// Usually this byte sequence is a serialized set of objects
        /// </summary>
        /// <param name="bytes">A sequence of bytes</param>
        /// <returns></returns>
        private static string GetMd5Hash(byte[] bytes)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            try
            {
                byte[] hash = md5.ComputeHash(bytes);
                StringBuilder builder = new StringBuilder();
                for (var i = 0; i < hash.Length; i++)
                {
                    // The result is 32 uppercase hex characters, two per byte of the 16-byte MD5
                    // hash.
                    builder.Append(hash[i].ToString("X2"));
                }

                return builder.ToString();
            }
            catch (ArgumentNullException)
            {
                // This is reached when GetBytes returned null, and GetMachineID then returns null
                // too.
                Console.WriteLine("Hash has not been generated.");
                return null;
            }
        }

        private static readonly Object _lockObj = new Object();

        /// <summary>
        /// This method serializes an object into a machine specif byte sequence
        /// </summary>
        /// <param name="objectType">An object to serialize</param>
        /// <returns></returns>
        static byte[] GetBytes(object objectType)
        {
            MemoryStream stream = new MemoryStream();
            BinaryFormatter bin = new BinaryFormatter();                    
            try
            {
                //Serialize the object data into a byte sequence
                lock (_lockObj)
                {
                    bin.Serialize(stream, objectType);
                }

                return stream.ToArray();
            }
            catch (System.Runtime.Serialization.SerializationException se)
            {
                Console.WriteLine("Error occurred during serialization. Message: " + se.Message);
                return null;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// A simple class for storing data about a host system
        /// </summary>
        [Serializable]
        private class MachineKey
        {
            /// <summary>
            /// MachineKey must stay [Serializable]. Otherwise serialization fails and the machine
            /// ID comes back null.
            /// </summary>
            public string MotherBoardSerial { get; set; }
            public string ProcessorID { get; set; }

            public string HDDSerial { get; set; }

            public MachineKey()
            {

            }

        }
    }
}
