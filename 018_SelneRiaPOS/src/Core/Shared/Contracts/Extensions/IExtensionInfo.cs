/*
 * Describes an extension: its ID, the Type that implements it, its name, description and
 * publisher, a three-part Major.Minor.Patch version such as 2.1.0, and whether it is custom.
 */
using SelneRia.POS.Core.Shared.MetaData;
using System;

namespace SelneRia.POS.Core.Shared.Contracts.Extensions
{
    [InterfaceMetadata("IExtensionInfo", "Extension Information", "A9FDB356-EC4F-457D-B6C8-8AE9B9FA6897", true, false, "ExtensionInformation")]
    public interface IExtensionInfo
    {
        string ID { get; set; }
        Type Type { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        string Publisher { get; set; }
        int Major { get; set; }
        int Minor { get; set; }
        int Patch { get; set; }
        bool IsCustomExtension { get; set; }
    }
}
