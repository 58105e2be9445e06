namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// The Interface of FindCustomerColumn Model
	/// </summary>
	[MetaData.InterfaceMetadata("IFindCustomerColumn", "IFindCustomerColumn", "085917A4-4C7D-420B-BA66-AFBB9CE80A33", true, false, "Model")]
	public interface IFindCustomerColumn : BaseClasses.IModel, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// The FindCustomerColumn's ID
		/// </summary>
		int ID { get; set; }

		/// <summary>
		/// The ColumnName of this FindCustomerColumn object
		/// </summary>
		/// <value>The ColumnName.</value>
		string ColumnName { get; set; }

		/// <summary>
		/// The DisplayText of this FindCustomerColumn object
		/// </summary>
		/// <value>The DisplayText.</value>
		string DisplayText { get; set; }

		/// <summary>
		/// Is this column checked or not?
		/// </summary>
		bool IsChecked { get; set; }
	}
}
