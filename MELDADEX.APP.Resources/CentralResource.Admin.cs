/*
 * Exposes the Central Admin program's texts, images and icons as static properties of
 * CentralResource, read through their own manager, AdminResources, rather than the ResourceManager
 * property the other parts of the class use. Every property passes its own name to the lookup, so
 * the resource key always equals the property identifier, with case and underscores included.
 * String properties go through Admin. Image and icon properties call GetObject and cast the
 * result. Only the manager itself is kept between calls, so each read uses the value of Culture at
 * that moment.
 */
using System.Drawing;
using System.Resources;

namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Admin program (007) and its controllers (009),
    /// read from CentralAdminResource.resx in the current UI culture. Its images are blank (none given).
    /// </summary>
    public partial class CentralResource
    {
        /// <summary>
        /// Backing field for AdminResources. It stays null until the first Admin property is read,
        /// so this resource set is not opened while the type loads.
        /// </summary>
        private static ResourceManager adminResources;

        /// <summary>
        /// Creates the manager on first use and returns the same instance after that. The base name
        /// must equal the embedded manifest name of the neutral resource file: namespace plus file
        /// name, without extension or culture suffix. If it does not match, the first lookup throws
        /// MissingManifestResourceException instead of returning null. Culture-specific values come
        /// from satellite assemblies of this assembly. A missing value falls back to the parent
        /// culture and then to the neutral set.
        /// </summary>
        private static ResourceManager AdminResources =>
            adminResources ?? (adminResources = new ResourceManager("MELDADEX.APP.Resources.CentralAdminResource", typeof(CentralResource).Assembly));

        /// <summary>
        /// Looks up one string under the given key for Culture. A key found in no culture of the
        /// fallback chain yields null, and callers receive that null unchanged. An entry that holds
        /// a non-string object makes GetString throw InvalidOperationException. Keys are matched
        /// case-sensitively, because IgnoreCase is never set on this manager.
        /// </summary>
        private static string Admin(string name) => AdminResources.GetString(name, Culture);

        /// <summary>
        /// Every property from here on passes nameof of itself. Renaming a property therefore
        /// changes the key it reads, and the matching entry has to be renamed with it, or the
        /// property starts returning null.
        /// </summary>
        public static string MSG_EXPORTED_STORE_FROM_CENTRAL_DB => Admin(nameof(MSG_EXPORTED_STORE_FROM_CENTRAL_DB));

        public static string MSG_NEW_STORE_BASED_ON_TEMPLATE_DB => Admin(nameof(MSG_NEW_STORE_BASED_ON_TEMPLATE_DB));

        public static string MSG_NEW_STORE_IN_DB => Admin(nameof(MSG_NEW_STORE_IN_DB));

        public static string MSG_NEW_STORE_DB_BACKED_UP_TO_FILE => Admin(nameof(MSG_NEW_STORE_DB_BACKED_UP_TO_FILE));

        public static string ERRMSG_SELECT_IMPORTSTOREDB => Admin(nameof(ERRMSG_SELECT_IMPORTSTOREDB));

        public static string LBL_WELCOME_EXPORTDB => Admin(nameof(LBL_WELCOME_EXPORTDB));

        public static string LBL_SELECTDESTINATION_STORE => Admin(nameof(LBL_SELECTDESTINATION_STORE));

        public static string LBL_SELECTSTORE_CREATEDB => Admin(nameof(LBL_SELECTSTORE_CREATEDB));

        public static string LBL_SELECT_TEMPLATE_DB => Admin(nameof(LBL_SELECT_TEMPLATE_DB));

        public static string LBL_SELECTDBTEMPLATE_SETTING => Admin(nameof(LBL_SELECTDBTEMPLATE_SETTING));

        public static string LBL_CREATENEW_STOREDB => Admin(nameof(LBL_CREATENEW_STOREDB));

        public static string MSG_CLICKTO_CREATENEWSTORE => Admin(nameof(MSG_CLICKTO_CREATENEWSTORE));

        public static string LBL_BACKUPNEW_STOREDB => Admin(nameof(LBL_BACKUPNEW_STOREDB));

        public static string MSG_BACKUPDB_DELETEDB => Admin(nameof(MSG_BACKUPDB_DELETEDB));

        public static string MSG_IMPORTSTOREDB_SUCCESS => Admin(nameof(MSG_IMPORTSTOREDB_SUCCESS));

        public static string LBL_IMPORTSTOREDB => Admin(nameof(LBL_IMPORTSTOREDB));

        /// <summary>
        /// Image entries go through GetObject instead of Admin. The cast gives null when the key is
        /// absent. It throws InvalidCastException when the stored object is not a Bitmap, so
        /// changing an entry to another object type breaks this property on its first read.
        /// </summary>
        public static Bitmap Add_new_record_3_16 => (Bitmap)AdminResources.GetObject(nameof(Add_new_record_3_16), Culture);

        public static string Backup => Admin(nameof(Backup));

        public static string ChangeCollation => Admin(nameof(ChangeCollation));

        public static string Close => Admin(nameof(Close));

        public static string Configuration => Admin(nameof(Configuration));

        /// <summary>
        /// Icon entries are cast to Icon, not Bitmap. Storing a bitmap under this key, or an icon
        /// under a Bitmap property, makes the cast throw.
        /// </summary>
        public static Icon Configuration_Icon => (Icon)AdminResources.GetObject(nameof(Configuration_Icon), Culture);

        public static string Connection => Admin(nameof(Connection));

        public static string ConnectionErrorDbEmpty => Admin(nameof(ConnectionErrorDbEmpty));

        public static string ConnectionErrorInvalid => Admin(nameof(ConnectionErrorInvalid));

        public static string ConnectionSuccess => Admin(nameof(ConnectionSuccess));

        public static string Create => Admin(nameof(Create));

        public static string Database => Admin(nameof(Database));

        /// <summary>
        /// Delete is read as a Bitmap, unlike the string captions around it, so a string entry
        /// under this key would make the cast throw.
        /// </summary>
        public static Bitmap Delete => (Bitmap)AdminResources.GetObject(nameof(Delete), Culture);

        public static string EDC => Admin(nameof(EDC));

        public static Bitmap Edit_record_6_48 => (Bitmap)AdminResources.GetObject(nameof(Edit_record_6_48), Culture);

        public static string EmailSubject => Admin(nameof(EmailSubject));

        public static string ExportStoreDatabase => Admin(nameof(ExportStoreDatabase));

        public static string FixGCTable => Admin(nameof(FixGCTable));

        public static string ForceInstallTables => Admin(nameof(ForceInstallTables));

        public static string HqClient => Admin(nameof(HqClient));

        public static string IMPORT_STORE_DB => Admin(nameof(IMPORT_STORE_DB));

        public static string LBL_CANCELEXPORTING => Admin(nameof(LBL_CANCELEXPORTING));

        public static string LBL_COLLATION => Admin(nameof(LBL_COLLATION));

        public static string LBL_COPYTEMPLATEDATA => Admin(nameof(LBL_COPYTEMPLATEDATA));

        public static string LBL_CREATE_DATABASE_WIZARD => Admin(nameof(LBL_CREATE_DATABASE_WIZARD));


        public static string LBL_EXPORTDATA_TODATABASE => Admin(nameof(LBL_EXPORTDATA_TODATABASE));

        public static string LBL_EXPORTSTATUS => Admin(nameof(LBL_EXPORTSTATUS));

        public static string LBL_EXPORT_DBWIZARD => Admin(nameof(LBL_EXPORT_DBWIZARD));

        public static string LBL_FILE_GROWTH => Admin(nameof(LBL_FILE_GROWTH));

        /// <summary>
        /// LBL_HEADER1 is read from the Admin set, while LBL_HEADER2 is read through
        /// ResourceManager in the Central Manager program part. Each key has to stay in the set
        /// that its own property reads.
        /// </summary>
        public static string LBL_HEADER1 => Admin(nameof(LBL_HEADER1));

        public static string LBL_IMPORTSTATUS => Admin(nameof(LBL_IMPORTSTATUS));

        public static string LBL_IMPORT_DATABASE_WIZARD => Admin(nameof(LBL_IMPORT_DATABASE_WIZARD));

        public static string LBL_INITIAL_SIZE_MB => Admin(nameof(LBL_INITIAL_SIZE_MB));

        public static string LBL_IN_MEGABYTES => Admin(nameof(LBL_IN_MEGABYTES));

        public static string LBL_IN_PERCENT => Admin(nameof(LBL_IN_PERCENT));

        public static string LBL_LOCALPORT_NUMBER => Admin(nameof(LBL_LOCALPORT_NUMBER));

        public static string LBL_LOGEXCEPTIONTO => Admin(nameof(LBL_LOGEXCEPTIONTO));

        public static string LBL_MAXIMUM_FILE_SIZE => Admin(nameof(LBL_MAXIMUM_FILE_SIZE));

        public static string LBL_MAXSESSIONS => Admin(nameof(LBL_MAXSESSIONS));

        public static string LBL_RESTORE_FROM_BACKUP => Admin(nameof(LBL_RESTORE_FROM_BACKUP));

        public static string LBL_SIZE_MB => Admin(nameof(LBL_SIZE_MB));

        public static string LBL_SPN => Admin(nameof(LBL_SPN));

        public static string LBL_SYSTEMPORT_NUMBER => Admin(nameof(LBL_SYSTEMPORT_NUMBER));

        public static string LBL_TCPPORT_NUMBER => Admin(nameof(LBL_TCPPORT_NUMBER));

        public static string LBL_TOCONT_CLICKNEXT => Admin(nameof(LBL_TOCONT_CLICKNEXT));

        public static string LBL_TRANSPORT => Admin(nameof(LBL_TRANSPORT));

        public static string LBL_UNRESTRICTED => Admin(nameof(LBL_UNRESTRICTED));

        public static string LBL_WELCOME => Admin(nameof(LBL_WELCOME));

        public static string License => Admin(nameof(License));

        public static Bitmap Lookup => (Bitmap)AdminResources.GetObject(nameof(Lookup), Culture);

        public static Icon MELDADEX_Administrator_64 => (Icon)AdminResources.GetObject(nameof(MELDADEX_Administrator_64), Culture);

        /// <summary>
        /// Messages are returned exactly as stored; nothing here fills format items. If an entry
        /// contains placeholders, every translation of it must keep the same ones, because the
        /// caller supplies the values.
        /// </summary>
        public static string MSG_BACKUPDATABASE => Admin(nameof(MSG_BACKUPDATABASE));

        public static string MSG_COMPLETEEXPORTDB => Admin(nameof(MSG_COMPLETEEXPORTDB));

        public static string MSG_COMPLETEING_DBWIZARD => Admin(nameof(MSG_COMPLETEING_DBWIZARD));

        public static string MSG_CREATEDB_EXPORTDB_TONEW => Admin(nameof(MSG_CREATEDB_EXPORTDB_TONEW));

        public static string MSG_CREATEDB_IMPORTDB_TONEW => Admin(nameof(MSG_CREATEDB_IMPORTDB_TONEW));

        public static string MSG_CREATENEWDB_EXPORTTOCENTRALDB => Admin(nameof(MSG_CREATENEWDB_EXPORTTOCENTRALDB));

        public static string MSG_DATABASE_NAME_TAKEN => Admin(nameof(MSG_DATABASE_NAME_TAKEN));

        public static string MSG_DELETEDB_AFTERBACKUP => Admin(nameof(MSG_DELETEDB_AFTERBACKUP));

        public static string MSG_IMPORTDB_OVERDATA => Admin(nameof(MSG_IMPORTDB_OVERDATA));

        public static string MSG_INSUFFICIENT_PRIVILEGES => Admin(nameof(MSG_INSUFFICIENT_PRIVILEGES));

        public static string MSG_INVALID_DATATBASE_EXPORT => Admin(nameof(MSG_INVALID_DATATBASE_EXPORT));

        public static string MSG_INVALID_DATATBASE_IMPORT => Admin(nameof(MSG_INVALID_DATATBASE_IMPORT));

        public static string MSG_NOT_A_STORE_DATABASE => Admin(nameof(MSG_NOT_A_STORE_DATABASE));

        public static string MSG_NOT_A_STORE_TEMPLATE_DATABASE => Admin(nameof(MSG_NOT_A_STORE_TEMPLATE_DATABASE));

        public static string MSG_OVERWRITE_DATABASE => Admin(nameof(MSG_OVERWRITE_DATABASE));

        public static string MSG_QUERY_ROWS_AFFECTED => Admin(nameof(MSG_QUERY_ROWS_AFFECTED));

        public static string MSG_SELECTDB_USEASTEMPLATE => Admin(nameof(MSG_SELECTDB_USEASTEMPLATE));

        public static string MSG_TOEXPORTDATA_CLICKNEXT => Admin(nameof(MSG_TOEXPORTDATA_CLICKNEXT));

        public static string MSG_USEDDB_CANNOTDROP => Admin(nameof(MSG_USEDDB_CANNOTDROP));

        public static string MSG_WANT_ANOTHERDB => Admin(nameof(MSG_WANT_ANOTHERDB));

        public static string NewItem => Admin(nameof(NewItem));

        public static string NewQuery => Admin(nameof(NewQuery));

        public static Bitmap Number_Series_6_24 => (Bitmap)AdminResources.GetObject(nameof(Number_Series_6_24), Culture);

        public static string Others => Admin(nameof(Others));

        /// <summary>
        /// Inside any part of CentralResource, the simple name Path now means this property. Code
        /// in the class that needs System.IO.Path must write it in full. The same holds for Close,
        /// Select, Title and Delete.
        /// </summary>
        public static string Path => Admin(nameof(Path));

        public static string PosLayouts => Admin(nameof(PosLayouts));

        public static string Query => Admin(nameof(Query));

        public static string RMHCENTRALADMINISTRATOR => Admin(nameof(RMHCENTRALADMINISTRATOR));

        public static string Reindex => Admin(nameof(Reindex));

        public static string ResourceMgr => Admin(nameof(ResourceMgr));

        public static Bitmap SETTING_2_241 => (Bitmap)AdminResources.GetObject(nameof(SETTING_2_241), Culture);

        public static string SMTP => Admin(nameof(SMTP));

        public static string SaveAndClose => Admin(nameof(SaveAndClose));

        public static Bitmap Save_8_24 => (Bitmap)AdminResources.GetObject(nameof(Save_8_24), Culture);

        public static Bitmap Save_8_48 => (Bitmap)AdminResources.GetObject(nameof(Save_8_48), Culture);

        public static string Select => Admin(nameof(Select));

        public static Bitmap Select_All_2_24 => (Bitmap)AdminResources.GetObject(nameof(Select_All_2_24), Culture);

        public static string Server => Admin(nameof(Server));

        public static string Template => Admin(nameof(Template));

        public static string TestDatabaseConnection => Admin(nameof(TestDatabaseConnection));

        public static string TestDatabaseConnectionPleaseWait => Admin(nameof(TestDatabaseConnectionPleaseWait));

        public static string TestEmail => Admin(nameof(TestEmail));

        public static string Title => Admin(nameof(Title));

        /// <summary>
        /// nameof keeps the leading underscore and digit, so the entry must be named
        /// _1_Create_DB_wizard_a exactly.
        /// </summary>
        public static Bitmap _1_Create_DB_wizard_a => (Bitmap)AdminResources.GetObject(nameof(_1_Create_DB_wizard_a), Culture);

        /// <summary>
        /// Each appearanceN_Image property is an independent key. Nothing computes or indexes these
        /// names, so adding another one takes both a new property and a new entry.
        /// </summary>
        public static Bitmap appearance14_Image => (Bitmap)AdminResources.GetObject(nameof(appearance14_Image), Culture);

        public static Bitmap appearance15_Image => (Bitmap)AdminResources.GetObject(nameof(appearance15_Image), Culture);

        public static Bitmap appearance16_Image => (Bitmap)AdminResources.GetObject(nameof(appearance16_Image), Culture);

        public static Bitmap appearance17_Image => (Bitmap)AdminResources.GetObject(nameof(appearance17_Image), Culture);

        public static Bitmap appearance18_Image => (Bitmap)AdminResources.GetObject(nameof(appearance18_Image), Culture);

        public static Bitmap appearance19_Image => (Bitmap)AdminResources.GetObject(nameof(appearance19_Image), Culture);

        public static Bitmap appearance1_Image => (Bitmap)AdminResources.GetObject(nameof(appearance1_Image), Culture);

        public static Bitmap appearance20_Image => (Bitmap)AdminResources.GetObject(nameof(appearance20_Image), Culture);

        public static Bitmap appearance21_Image => (Bitmap)AdminResources.GetObject(nameof(appearance21_Image), Culture);

        public static Bitmap commit_1_24 => (Bitmap)AdminResources.GetObject(nameof(commit_1_24), Culture);

        /// <summary>
        /// The double underscore is part of the key, and nameof reproduces it exactly.
        /// </summary>
        public static Bitmap delete__record_6_24 => (Bitmap)AdminResources.GetObject(nameof(delete__record_6_24), Culture);

        public static Bitmap exit_10_24 => (Bitmap)AdminResources.GetObject(nameof(exit_10_24), Culture);

        public static Bitmap exit_10_48 => (Bitmap)AdminResources.GetObject(nameof(exit_10_48), Culture);

        public static Bitmap import_file_1_24 => (Bitmap)AdminResources.GetObject(nameof(import_file_1_24), Culture);

        /// <summary>
        /// A new Admin entry follows the same pattern: a string goes through Admin, and a Bitmap or
        /// Icon goes through GetObject with the matching cast.
        /// </summary>
        public static Bitmap licensing_4_16 => (Bitmap)AdminResources.GetObject(nameof(licensing_4_16), Culture);
    }
}
