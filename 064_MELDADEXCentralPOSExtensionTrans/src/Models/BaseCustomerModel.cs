using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the base customer model (BaseCustomer from central data)
	/// </summary>
	public class BaseCustomerModel : BaseModel, IBaseCustomer
	{
		/// <summary>
		/// Gets or sets the account number.
		/// </summary>
		/// <value>
		/// The account number.
		/// </value>
		public string AccountNumber { get; set; }

		/// <summary>
		/// Gets or sets the address.
		/// </summary>
		/// <value>
		/// The address.
		/// </value>
		public string Address { get; set; }

		/// <summary>
		/// Gets or sets the address2.
		/// </summary>
		/// <value>
		/// The address2.
		/// </value>
		public string Address2 { get; set; }

		/// <summary>
		/// Gets or sets the alias.
		/// </summary>
		/// <value>
		/// The alias.
		/// </value>
		public string Alias { get; set; }

		/// <summary>
		/// Gets or sets the city.
		/// </summary>
		/// <value>
		/// The city.
		/// </value>
		public string City { get; set; }

		/// <summary>
		/// Gets or sets the company.
		/// </summary>
		/// <value>
		/// The company.
		/// </value>
		public string Company { get; set; }

		/// <summary>
		/// Gets or sets the current discount.
		/// </summary>
		/// <value>
		/// The current discount.
		/// </value>
		public float CurrentDiscount { get; set; }

		/// <summary>
		/// Gets or sets the last update time.
		/// </summary>
		/// <value>
		/// The last update time.
		/// </value>
		public ulong DBTimeStamp { get; set; }

		/// <summary>
		/// Gets a value indicating whether [customer can be cached].
		/// </summary>
		/// <value>
		/// <c>true</c> if [customer can be cached]; otherwise, <c>false</c>.
		/// </value>
		public bool CanCache { get; }

		/// <summary>
		/// Gets or sets the email address.
		/// </summary>
		/// <value>
		/// The email address.
		/// </value>
		public string EmailAddress { get; set; }

		/// <summary>
		/// Gets or sets the employee.
		/// </summary>
		/// <value>
		/// The employee.
		/// </value>
		public bool Employee { get; set; }

		/// <summary>
		/// Gets or sets the first name.
		/// </summary>
		/// <value>
		/// The first name.
		/// </value>
		public string FirstName { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique identifier.
		/// </value>
		[Key]
		public new int ID { get; set; }

		/// <summary>
		/// Gets or sets the last name.
		/// </summary>
		/// <value>
		/// The last name.
		/// </value>
		public string LastName { get; set; }

		/// <summary>
		/// Gets or sets the phone number.
		/// </summary>
		/// <value>
		/// The phone number.
		/// </value>
		public string PhoneNumber { get; set; }

		/// <summary>
		/// Gets or sets the state.
		/// </summary>
		/// <value>
		/// The state.
		/// </value>
		public string State { get; set; }

		/// <summary>
		/// Gets or sets the synchronize unique identifier.
		/// </summary>
		/// <value>
		/// The synchronize unique identifier.
		/// </value>
		public Guid SyncGuid { get; set; }

		/// <summary>
		/// Gets or sets the zip.
		/// </summary>
		/// <value>
		/// The zip.
		/// </value>
		public string Zip { get; set; }

	}
}
