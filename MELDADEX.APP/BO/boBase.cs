using System.Data;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The base of the legacy single-record business objects (the item profile and matrix
    /// dimension of the item creation settings): each gives the schema of its record and clears it.
    /// </summary>
    public abstract class boBase
    {
        public virtual DataSet GetSchema()
        {
            return null;
        }

        public virtual void Clear()
        {
        }
    }
}
