/*
 * Plain synchronizable record for an item class. It holds a description, up to three dimension
 * titles, the class type, the item and attribute lookup codes, department, category and supplier
 * ids, and three attribute values. It has no behaviour beyond get and set.
 */
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Item
{
    public class ICW_ItemClassModel : SynchronizableModel
    {
        [Key]
        public int ID { get; set; }
        public string Description { get; set; }
        public int Dimensions { get; set; }
        public string Title1 { get; set; }
        public string Title2 { get; set; }
        public string Title3 { get; set; }
        public Enums.ClassType ClassType { get; set; }
        public bool UseComponentPrice { get; set; }

        public string ItemLookupCode { get; set; }

        public int DepartmentID { get; set; }
        public int CategoryID { get; set; }
        public int SupplierID { get; set; }

        public string AttribLookupCode { get; set; }

        public int AttribDim { get; set; }

        public string Attribute1 { get; set; }
        public string Attribute2 { get; set; }
        public string Attribute3 { get; set; }

        public int Attributes { get; set; }
    }
}
