/*
 * Declares a discount schema with change notification as sixteen decimal prices: four numbered
 * levels, each with a base price and A, B and C variants.
 */
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
  /// <summary>
  /// Contract for the ISchemaDiscount entity
  /// </summary>
    public interface ISchemaDiscount : IModel, INotifyPropertyChanged
  {
    #region Properties

    /// <summary>
    /// Price1 to Price4 are the unlettered values of each level; no member here says how the
    /// lettered variants relate to them.
    /// </summary>
    decimal Price1 { get; set; }
    decimal Price1A { get; set; }
    decimal Price1B { get; set; }
    decimal Price1C { get; set; }
    decimal Price2 { get; set; }
    decimal Price2A { get; set; }
    decimal Price2B { get; set; }
    decimal Price2C { get; set; }
    decimal Price3 { get; set; }
    decimal Price3A { get; set; }
    decimal Price3B { get; set; }
    decimal Price3C { get; set; }
    decimal Price4 { get; set; }
    decimal Price4A { get; set; }
    decimal Price4B { get; set; }
    decimal Price4C { get; set; }

    #endregion
  }
}
