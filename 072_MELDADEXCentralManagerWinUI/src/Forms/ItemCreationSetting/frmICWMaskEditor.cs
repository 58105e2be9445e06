using MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    /// <summary>
    /// The mask editor (frmMaskEditor) as the settings screen's mask buttons open it: the current
    /// mask, the lookup code flag, the field type, the matrix mode and the dimension count, as the
    /// button's code string carries them.
    /// </summary>
    public class frmICWMaskEditor : frmMaskEditor
    {
        public frmICWMaskEditor(string mask, bool code, byte type, byte matrix, byte dimcount)
            : base(new MaskDetailContex { mask = mask, code = code, Type = type, Matrix = matrix, dimcount = dimcount })
        {
        }
    }
}
