namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// The legacy matrix business object. The item creation settings screen declares one and
    /// calls no member of it.
    /// </summary>
    public class borMatrix
    {
    }
}
