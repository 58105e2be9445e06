/*
 * Declares a sales rep record on top of IBaseViewModel. It holds a number, a store, a name,
 * contact details and an inactive flag. Pay terms are two double percentages and a decimal
 * FixedRate, and ID, HQID and AutoID are three separate integers.
 */
using System;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISalesRepDetailViewModel : IBaseViewModel
    {
		int HQID { get; set; }
		DateTime LastUpdated { get; set; }
		string Number { get; set; }
		int StoreID { get; set; }
		int ID { get; set; }
		string Name { get; set; }
		double PercentOfSale { get; set; }
		double PercentOfProfit { get; set; }
		decimal FixedRate { get; set; }
		string EmailAddress { get; set; }
		string Telephone { get; set; }
		int AutoID { get; set; }
		bool Inactive { get; set; }
	}
}
