using SelneRia.POS.Core.Shared.BaseClasses;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent a central data model base.
	/// </summary>
	/// <seealso cref="SelneRia.POS.Core.Shared.BaseClasses.BaseModel" />
	public abstract class MELDEZODataModelBase : BaseModel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MELDEZODataModelBase" /> class.
		/// </summary>
		protected MELDEZODataModelBase()
		{
		}
	}
}
