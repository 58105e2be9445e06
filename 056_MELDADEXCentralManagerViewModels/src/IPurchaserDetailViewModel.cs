/*
 * Declares a purchaser record on top of IBaseViewModel. It has an id, a last-updated time, code
 * and ExtCode, a name, an email, a telephone, an HQID and an inactive flag, all read-write.
 */
using System;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IPurchaserDetailViewModel : IBaseViewModel
    {
		int ID { get; set; }
		DateTime LastUpdated { get; set; }
        string Code { get; set; }
		string ExtCode { get; set; }
		string Name { get; set; }
		string EmailAddress { get; set; }
		string Telephone { get; set; }
		int HQID { get; set; }
		bool Inactive { get; set; }
    }
}
