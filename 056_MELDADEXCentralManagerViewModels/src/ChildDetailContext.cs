
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A context for a record that belongs to another (a category of a department, a denomination of a tender ...): ParentID is the owner's ID.
    /// </summary>
    public class ChildDetailContext : DetailContext
    {
        public int ParentID { get; set; }
    }
}
