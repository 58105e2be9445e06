/*
 * Exposes the loaded central configuration in two shapes: CentralConfigurationModel objects and an
 * IOptions view of the individual settings. IOptions lets a flag be read or written either through
 * its named property or by its position.
 */
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Configuration;

namespace MELDADEX.Central.Manager.Interfaces.Data.Configuration
{
  public interface IOptions
  {
    /// <param name="position">position starts with 1</param>
    bool OptionValueOf(int position);
    /// <summary>
    /// Counterpart of OptionValueOf, and takes the same kind of position.
    /// </summary>
    void SetValueOf(int position, bool value);

    /// <summary>
    /// Use of ADDED in the taxes calculations
    /// </summary>
    bool UseValueAddedTax { get; set; }
    bool CalculateCentralItemCostAsWeightedAverage { get; set; }
    bool ShowOrderingDetailsOnWKSH330_340 { get; set; }
    bool ShowPreviouslyDefinedSubDescriptions { get; set; }
    /// <summary>
    /// An int, unlike the bool flags around it.
    /// </summary>
    int HQOptions { get; set; }
    bool DontOverrideItemDiscount { get; set; }
    bool DontOverrideItemBlockSales { get; set; }
    bool WS308UsesCurrentDataInCentralDatabase { get; set; }
    bool NoServiceItemsOnStore { get; set; }
    ItemType DefaultItemType { get; set; }
  }

  public interface ICentralConfigurationHolder
  {
    IOptions Options { get; }
    CentralConfigurationModel Config { get; }
    /// <summary>
    /// A second CentralConfigurationModel kept apart from Config, matching the separate
    /// item-settings save in ICentralConfigurationCommands.
    /// </summary>
    CentralConfigurationModel ConfigItemSettings { get; }
  }
}
