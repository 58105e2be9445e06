/*
 * Creates, loads, saves and deletes shipping addresses through the ShippingAddressFactory
 * singleton, raising ship-to events after a successful save or delete. New addresses take the
 * store ID from Configuration and start in the Added model state. The full variant also copies the
 * customer's contact details.
 */
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Models.Transaction.Factories;

namespace SelneRia.POS.Models.Transaction
{
	public partial class TransactionModel
	{
		#region Methods

		public IShippingAddress ShippingAddress_GetFullByID(int id)
		{
			var ShippingAddress = ShippingAddressFactory.Instance.GetFullByID(id);
			return ShippingAddress;
		}

		public IShippingAddress ShippingAddress_GetByID(int id)
		{
			var ShippingAddress = ShippingAddressFactory.Instance.GetByID(id);
			return ShippingAddress;
		}

		public IShippingAddress ShippingAddress_Create(ICustomer customer)
		{
			if (customer != null)
			{
				return new ShippingAddressModel()
				{
					StoreID = this.Configuration.StoreID,
					ModelState = Core.Shared.Enumerations.ModelState.Added,
					CustomerID = customer.ID
				};
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// A null customer yields null. HQID is set to 0, and Name joins first and last name with
		/// one space, e.g. "A" and "B" give "A B".
		/// </summary>
		public IShippingAddress ShippingAddress_CreateFull(ICustomer customer)
		{
			if (customer != null)
			{
				var shippingAddress = new ShippingAddressModel()
				{
					StoreID = this.Configuration.StoreID,
					ModelState = Core.Shared.Enumerations.ModelState.Added,
					CustomerID = customer.ID
				};

				shippingAddress.CustomerID = customer.ID;
				shippingAddress.HQID = 0;
				shippingAddress.StoreID = this.Configuration.StoreID;
				shippingAddress.Address = customer.Address;
				shippingAddress.Address2 = customer.Address2;
				shippingAddress.City = customer.City;
				shippingAddress.Company = customer.Company;
				shippingAddress.EmailAddress = customer.EmailAddress;
				shippingAddress.FaxNumber = customer.FaxNumber;
				shippingAddress.Country = customer.Country;
				shippingAddress.Name = customer.FirstName + " " + customer.LastName;
				shippingAddress.PhoneNumber = customer.PhoneNumber;
				shippingAddress.State = customer.State;
				shippingAddress.Zip = customer.Zip;

				return shippingAddress;
			}
			else
			{
				return null;
			}
		}

		public ObservableCollection<IShippingAddress> ShippingAddress_GetCollectionByCustomerID(int customerID)
		{
			var ShippingAddress = new ObservableCollection<IShippingAddress>(ShippingAddressFactory.Instance.GetCollectionByCustomerID(customerID));
			return ShippingAddress;
		}

		public bool ShippingAddress_Save(IShippingAddress ShippingAddress)
		{
			// An ID of 0 marks an address not yet stored. An existing address is reloaded before
			// saving so the edited event can carry the stored copy next to the new one.
			var isNewShipping = ShippingAddress.ID == 0;
			IShippingAddress originalShip = null;
			if (!isNewShipping) // get the original fro comparison later when notifying subscribers
				originalShip = ShippingAddress_GetByID(ShippingAddress.ID);

			var result = ShippingAddressFactory.Instance.Save(ShippingAddress as ShippingAddressModel);

			if (result)
			{
				// notify
				if (isNewShipping)
				{
					// New addresses raise Added and return at once, skipping the edited check.
					OnShipToEvent_Added(ShippingAddress);
					return result;
				}
				// The edited event fires only when the stored copy has a nonzero CustomerID.
				if (originalShip.CustomerID != 0)
				{
					OnShipToEvent_Edited(originalShip, ShippingAddress);
				}
			}

			return result;
		}

		/// <summary>
		/// Removed is raised only when the factory reports success.
		/// </summary>
		public bool ShippingAddress_Delete(IShippingAddress ShippingAddress)
		{
			var result = ShippingAddressFactory.Instance.Delete(ShippingAddress);

			if (result)
			{
				OnShipToEvent_Removed(ShippingAddress);
			}

			return result;

		}

		#endregion
	}
}
