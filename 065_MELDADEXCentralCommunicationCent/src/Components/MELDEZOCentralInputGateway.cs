using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Framework.Extensions;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.Structural.Models;

namespace MELDADEX.Central.Communication.Central.Components
{
    public class MELDEZOCentralInputGateway : MELDADEXFlashInputGateway
    {
        protected override IRMHHandshakeDataTransferObject OnDeserializeHandshakeDTO(string content)
        {
            if (!string.IsNullOrWhiteSpace(content) && content.Contains("IsStoreActive"))
            {
                return MELDADEXDataTransferObjectExtensions.DeserializeDTOParam<MELDEZOHandshakeDataTransferObject>(content);
            }
            return base.OnDeserializeHandshakeDTO(content);
        }
    }
}
