using System.Data;

namespace MELDADEX.RMSPOP.Common
{
    /// <summary>
    /// One record a lookup picks: its id, code and name (as DbSelect reads them), and the grid row
    /// it was picked from.
    /// </summary>
    public class recLookup : MELDADEX.APP.BO.ILookupable
    {
        public int ID;
        public string Code;
        public string Name;
        public DataRowView ObjectType;

        public string LookupCode
        {
            get { return Code; }
        }

        public recLookup()
        {
        }

        public recLookup(int id, string code, string name)
        {
            ID = id;
            Code = code;
            Name = name;
        }
    }
}
