/*
 * Requires only a DataContext of type object, so a WPF element can implement it with its existing
 * DataContext property.
 */
namespace SelneRia.CustomExtension.Framework.MVVM
{
    public interface IView
    {
        #region Properties

        object DataContext { get; set; }

        #endregion Properties
    }
}
