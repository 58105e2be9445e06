// 025 keeps its own grid and licence-holder contracts beside the Central Manager's (056) of the same
// names, and its own licence product type beside 051's; its files import both namespaces, so these
// names point at 025's. The detail context, sort key and SQL parameter classes are the shared ones.
global using IGridController = CYVANO.MultiLicensingManager.ViewModels.IGridController;
global using IGridFormViewModel = CYVANO.MultiLicensingManager.ViewModels.IGridFormViewModel;
global using IGridFormWithBasicFilterViewModel = CYVANO.MultiLicensingManager.ViewModels.IGridFormWithBasicFilterViewModel;
global using IParentGridManipulator = CYVANO.MultiLicensingManager.ViewModels.IParentGridManipulator;
global using ILicensingDetailViewModel = CYVANO.MultiLicensingManager.ViewModels.ILicensingDetailViewModel;
global using ILicensingHolderViewModel = CYVANO.MultiLicensingManager.ViewModels.ILicensingHolderViewModel;
global using LicenseProductType = CYVANO.MultiLicensingManager.Models.LicenseProductType;
global using rrTable = CYVANO.MultiLicensingManager.Common.rrTable;
global using rrTableView = MELDADEX.APP.DB.rrTableView;
global using rrConnectConfigureParam = MELDADEX.APP.Admin.Core.rrConnectConfigureParam;
global using DetailContext = MELDADEX.Central.Manager.ViewModels.DetailContext;
global using KeyAndOrder = MELDADEX.Central.Manager.ViewModels.Grid.KeyAndOrder;
global using SqlParamValue = MELDADEX.APP.DB.SqlParamValue;
global using RRAppKeyModel = MELDADEX.ProdLicense.Rules.RRAppKeyModel;
global using UiType = MELDADEX.Central.Manager.ViewModels.Config.UiType;
global using rrappConfiguration = MELDADEX.APP.Admin.Core.rrappConfiguration;
global using rrappConfigurationType = MELDADEX.APP.Admin.Core.rrappConfigurationType;
global using rrappConfigurationParam = MELDADEX.APP.Admin.Core.rrappConfigurationParam;
global using ConfigurationManagement = MELDADEX.APP.Admin.Core.ConfigurationManagement;
global using rrQueryOrderEntry = MELDADEX.APP.DB.rrQueryOrderEntry;
global using Commanresponse = MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense.Commanresponse;
global using ValidationException = MELDADEX.APP.Core.ValidationException;
