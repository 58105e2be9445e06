namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A category as the category list shows it.
    /// </summary>
    public class CategoryView
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int DepartmentID { get; set; }
        public string DepartmentName { get; set; }
    }
}
