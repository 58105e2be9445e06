using MELDADEX.Central.Models.Security;

namespace MELDADEX.Central.Manager.Interfaces.Data.Sercurity
{
    /// <summary>
    /// Writes HQ users (the HQUser table).
    /// </summary>
    public interface IHQUserCommand : ICommands<HQUserModel>
    {
    }
}
