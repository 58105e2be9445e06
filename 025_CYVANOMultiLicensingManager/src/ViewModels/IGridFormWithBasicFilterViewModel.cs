namespace CYVANO.MultiLicensingManager.ViewModels
{
    /// <summary>
    /// Adds a read-only basic filter and untyped toolbar and grid objects to the grid form view
    /// model.
    /// </summary>
    public interface IGridFormWithBasicFilterViewModel : IGridFormViewModel
    {
        string BasicFilter { get; }
        object Toolbar { get; }
        object Grid { get; }
    }
}
