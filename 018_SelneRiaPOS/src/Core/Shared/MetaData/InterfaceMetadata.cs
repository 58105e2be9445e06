/*
 * Carries a MEF contract's metadata as an attribute. The constructor takes six positional values
 * and stores them under the property names that importers read, which differ from the parameter
 * names.
 */
using System;
using System.ComponentModel.Composition;


namespace SelneRia.POS.Core.Shared.MetaData
{
    [MetadataAttribute]
    public class InterfaceMetadata : Attribute, IInterfaceMetadata
    {
        /// <summary>
        /// The parameter names are the ones the contracts that pass their values by name use:
        /// Singleton is IsMultiInstance, DoSortProperties IsManadatory and CategoryName the role.
        /// </summary>
        public InterfaceMetadata(string Name, string DisplayName, string ID, bool Singleton, bool DoSortProperties, string CategoryName)
        {
            // The parameter shadows the property of the same name, so without this. the assignment
            // would set the parameter and leave the property null.
            this.Name = Name;
            Description = DisplayName;
            GUID = ID;
            IsMultiInstance = Singleton;
            IsManadatory = DoSortProperties;
            Role = CategoryName;
        }
        public string Name { get; set; }
        public string Description { get; set; }
        public string GUID { get; set; }
        public bool IsMultiInstance { get; set; }
        public bool IsManadatory { get; set; }
        public string Role { get; set; }
    }
}
