/*
 * Plain settable implementation of IExtensionInfo that describes an extension: its ID, Type, name,
 * description, publisher, a Major/Minor/Patch version and whether it is a custom extension.
 */
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using System;

namespace SelneRia.POS.Models.Transaction.Extensions
{
  public class ExtensionInfoModel : IExtensionInfo
  {
    #region IExtensionInfo Members

    public string ID { get; set; }

    public Type Type { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public String Publisher { get; set; }

    public int Major { get; set; }

    public int Minor { get; set; }

    public int Patch { get; set; }

    public bool IsCustomExtension { get; set; }

    #endregion
  }
}
