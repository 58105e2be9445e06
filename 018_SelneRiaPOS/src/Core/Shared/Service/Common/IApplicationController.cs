/*
 * Contract with a single operation, which shuts the application down.
 */
namespace SelneRia.POS.Core.Shared.Service.Common
{
    public interface IApplicationController
    {
        void ShutDownApplication();
    }
}
