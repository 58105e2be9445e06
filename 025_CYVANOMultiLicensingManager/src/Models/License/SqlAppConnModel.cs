/*
 * Internal class with two internal strings, visible only within this assembly.
 */
namespace CYVANO.MultiLicensingManager.Models.License
{
    class SqlAppConnModel
    {
        internal string Hostname { get; set; }
        internal string Program_Name { get; set; }
    }
}
