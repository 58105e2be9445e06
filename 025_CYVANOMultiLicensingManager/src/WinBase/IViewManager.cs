/*
 * Sets up a manager for a given form with its component container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CYVANO.MultiLicensingManager.WinBase
{
    /// <summary>
    /// T is contravariant, so a manager for Form also serves any derived form type.
    /// </summary>
    public interface IViewManager<in T> where T : Form
    {
        void Initialize(T form, IContainer container);
    }
}
