using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    /// <summary>
    /// The list of item creation profiles (one row per profile, with its ID and UserFields columns).
    /// </summary>
    public class ItemProfileUC : UserControl
    {
        public UltraGrid UltraGrid { get; } = new UltraGrid { Name = "UltraGrid", Dock = DockStyle.Fill };

        public ItemProfileUC()
        {
            Controls.Add(UltraGrid);
        }

        public void LoadItemProfile()
        {
            UltraGrid.DataSource = new ItemProfile().DataSource().Tables[0];
        }
    }
}
