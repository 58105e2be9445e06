using System;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// ClassType says whether this class is a matrix, component or kit class. Title1 to Title3 name
	/// up to Dimensions detail axes, which components fill through Detail1 to Detail3.
	/// </summary>
	[MetaData.InterfaceMetadata("IItemClass", "IItemClass", "5B8AF8F2-4194-464E-8669-C8550B9AA9A9", true, false, "Model")]
	public interface IItemClass : IModel, INotifyPropertyChanged
	{
		#region Public properties
		int ID { get; set; }
		string Description { get; set; }
		int Dimensions { get; set; }
		string Title1 { get; set; }
		string Title2 { get; set; }
		string Title3 { get; set; }
		////ClassType differentiates Matrix class and Component class and Kit class
		ClassType ClassType { get; set; }

		////ItemClass Component Price Start
		bool UseComponentPrice { get; set; }
		////ItemClass Component Price End
		int HQID { get; set; }
		string ItemLookupCode { get; set; }
		string Notes { get; set; }
		int DepartmentID { get; set; }
		int CategoryID { get; set; }
		/// <summary>
		/// Price and Cost are double here but decimal on IItem, so values convert when they are
		/// copied to items.
		/// </summary>
		double Price { get; set; }
		double Cost { get; set; }
		int SupplierID { get; set; }
		/// <summary>
		/// BarcodeFormat is a plain int here, while IItem exposes the BarcodeFormat enum.
		/// </summary>
		int BarcodeFormat { get; set; }
		string SubDescription1 { get; set; }
		string SubDescription2 { get; set; }
		string SubDescription3 { get; set; }
		int TaxID { get; set; }
		#endregion
	}

    /// <summary>
	/// Matrix Item info
	/// </summary>
	[MetaData.InterfaceMetadata("IItemClass", "IItemClass", "82A3D19B-7F50-4648-B752-9B0274002DC3", true, false, "Model")]
	public interface IItemClassComponent : IModel, INotifyPropertyChanged
	{
		int ID { get; set; }
		int ItemClassID { get; set; }
		int ItemID { get; set; }
        /// <summary>
        /// The quantity of this object
        /// </summary>
        /// <value>The quantity.</value>
		float Quantity { get; set; }
		string Detail1 { get; set; }
		string Detail2 { get; set; }
		string Detail3 { get; set; }
		DateTime LastUpdated { get; set; }

		/// <summary>
		/// Gets or sets the price.
		/// </summary>
		/// <value>The price.</value>
		float Price { get; set; }
	}
}
