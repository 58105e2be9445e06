namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// Departments 0 is the zero default, and SupplierFilter 6 is the last member.
    /// </summary>
    public enum WizardFilterType
    {
        Departments = 0,
        Categories = 1,
        Suppliers = 2,
        Manually = 3,
        Filter = 4,
        MatrixCompItem = 5,
        SupplierFilter = 6,
        ByDepartment = Departments,
        Department = Departments,
        ByCategory = Categories,
        Category = Categories,
        BySupplier = Suppliers,
        Supplier = Suppliers,
        ByItemFilter = Filter,
        ByMatrixItem = MatrixCompItem,
        ByOrderType = 7,
        Unified = 8,
        All = 9,
        // The inventory wizard's names: the item filter, a file of items, and no valid task yet.
        ByItem = Filter,
        ByItemList = Filter,
        ByFile = 10,
        None = -1,
        // The store group assign wizard's names: every record, the item filter and the lists.
        AllItems = All,
        ApplyFilter = Unified,
        DepartmentWise = Departments,
        CategoryWise = Categories,
        SupplierWise = Suppliers,
    }
}
