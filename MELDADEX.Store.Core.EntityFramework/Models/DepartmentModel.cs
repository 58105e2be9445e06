/*
 * Holds a department's numeric Id, short Code and display Name, with no behaviour.
 */
namespace MELDADEX.Store.Core.EntityFramework.Models
{
    public class DepartmentModel
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
