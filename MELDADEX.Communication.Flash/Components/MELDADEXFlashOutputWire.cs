namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// The connection from this hub to one other hub, and whether their last handshake succeeded.
    /// </summary>
    public class MELDADEXFlashOutputWire
    {
        public MELDADEXFlashServiceProxy ToService { get; set; }

        public bool IsHandshake { get; set; }
    }
}
