/*
 * Describes one button on a task pad as a settable model that raises change notifications. It
 * holds the owning pad, the button's position, its colors and caption, an image with its
 * alignment, an object ID and a command string.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using System.ComponentModel;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    public interface ITaskPadButton : ICacheableModel, INotifyPropertyChanged
    {
        int ID { get; set; }
        int TaskpadID { get; set; }
        TaskPadButtonType Type { get; set; }
        string Color { get; set; }
        string FontColor { get; set; }
        string CaptionCustom { get; set; }
        byte[] Image { get; set; }
        TaskPadImageAlignment ImageAlignment { get; set; }
        string ObjectID { get; set; }
        int ButtonIndex { get; set; }
        string Command { get; set; }


    }
}
