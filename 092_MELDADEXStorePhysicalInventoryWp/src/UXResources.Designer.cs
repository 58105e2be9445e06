namespace MELDADEX.Store.PhysicalInventoryWpfDemo
{
    /// <summary>
    /// The texts of the physical inventory program (UXResources.resx).
    /// </summary>
    public static class UXResources
    {
        private static readonly System.Resources.ResourceManager ResourceManager =
            new System.Resources.ResourceManager("MELDADEX.Store.PhysicalInventoryWpfDemo.UXResources", typeof(UXResources).Assembly);

        public static string APP_MSG_CALCULATE_DATA => ResourceManager.GetString("APP_MSG_CALCULATE_DATA");
        public static string APP_MSG_COMMIT_DATA => ResourceManager.GetString("APP_MSG_COMMIT_DATA");
        public static string APP_MSG_LOAD_DATA => ResourceManager.GetString("APP_MSG_LOAD_DATA");
        public static string APP_MSG_OPEN => ResourceManager.GetString("APP_MSG_OPEN");
        public static string APP_MSG_VALIDATE_DB_HAS_DUPLICATE_ILC => ResourceManager.GetString("APP_MSG_VALIDATE_DB_HAS_DUPLICATE_ILC");
        public static string AutoGenerateRefNumberMessage => ResourceManager.GetString("AutoGenerateRefNumberMessage");
        public static string BlankRefNumberValidationMessage => ResourceManager.GetString("BlankRefNumberValidationMessage");
        public static string CalculateMessage => ResourceManager.GetString("CalculateMessage");
        public static string CommitMessage => ResourceManager.GetString("CommitMessage");
        public static string CopyDialogCaption => ResourceManager.GetString("CopyDialogCaption");
        public static string CopyMessage => ResourceManager.GetString("CopyMessage");
        public static string DeleteDialogCaption => ResourceManager.GetString("DeleteDialogCaption");
        public static string DeleteMessage => ResourceManager.GetString("DeleteMessage");
        public static string DeletePhysicalInventoryEntryDialogCaption => ResourceManager.GetString("DeletePhysicalInventoryEntryDialogCaption");
        public static string DeletePhysicalInventoryEntryMessage => ResourceManager.GetString("DeletePhysicalInventoryEntryMessage");
        public static string EarlierCountDateValidationMessage => ResourceManager.GetString("EarlierCountDateValidationMessage");
        public static string ExistedRefNumberValidationMessage => ResourceManager.GetString("ExistedRefNumberValidationMessage");
        public static string MELDADEXStoreMngCaption => ResourceManager.GetString("MELDADEXStoreMngCaption");
        public static string MergeDialogCaption => ResourceManager.GetString("MergeDialogCaption");
        public static string MergeMessage => ResourceManager.GetString("MergeMessage");
        public static string MergeWarningDialogCaption => ResourceManager.GetString("MergeWarningDialogCaption");
        public static string MergeWarningMessage => ResourceManager.GetString("MergeWarningMessage");
        public static string PhysicalInventoryCalculateMessage => ResourceManager.GetString("PhysicalInventoryCalculateMessage");
        public static string PhysicalInventoryCommitMessage => ResourceManager.GetString("PhysicalInventoryCommitMessage");
        public static string PhysicalInventoryCountWindowTitle => ResourceManager.GetString("PhysicalInventoryCountWindowTitle");
        public static string SaveChangesMessage => ResourceManager.GetString("SaveChangesMessage");
        public static string StoreManagerDialogCaption => ResourceManager.GetString("StoreManagerDialogCaption");
        public static string UpdateCountedQuantityMessage => ResourceManager.GetString("UpdateCountedQuantityMessage");
    }
}
