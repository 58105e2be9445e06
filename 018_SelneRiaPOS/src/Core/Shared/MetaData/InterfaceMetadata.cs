using System;
using System.ComponentModel.Composition;


namespace SelneRia.POS.Core.Shared.MetaData
{
    [MetadataAttribute]
    public class InterfaceMetadata : Attribute, IInterfaceMetadata
    {
        public InterfaceMetadata(string _name, string _description, string _guid, bool _isMultiInstance, bool _isManadatory, string _role)
        {
            Name = _name;
            Description = _description;
            GUID = _guid;
            IsMultiInstance = _isMultiInstance;
            IsManadatory = _isManadatory;
            Role = _role;
        }
        public string Name { get; set; }
        public string Description { get; set; }
        public string GUID { get; set; }
        public bool IsMultiInstance { get; set; }
        public bool IsManadatory { get; set; }
        public string Role { get; set; }
    }
}
