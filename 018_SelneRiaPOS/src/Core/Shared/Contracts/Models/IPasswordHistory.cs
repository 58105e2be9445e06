/*
 * Stores a password value under an id with an optional last-updated time.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System;
    using BaseClasses;

    public interface IPasswordHistory : IModel
    {
        int ID { get; set; }
        string Password { get; set; }
        DateTime? LastUpdated { get; set; }
    }
}
