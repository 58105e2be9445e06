/*
 * Describes one button on a task pad: its index and owning TaskpadID, caption, colours, optional
 * image and its alignment, button type, target ObjectID and command text. It is a cacheable model
 * keyed by ID, with no logic.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class TaskPadButtonModel :CacheableModelBase, ITaskPadButton
    {
        // Private Fields 

        // Public Properties
        public int ButtonIndex { get; set; }
        public string CaptionCustom { get; set; }
        /// <summary>
        /// Color and FontColor are plain strings, so turning them into real colours is left to the
        /// consumer.
        /// </summary>
        public string Color { get; set; }
        public string FontColor { get; set; }
        // Explicitly define Key
        [Key]
        public int ID { get; set; }
        public byte[] Image { get; set; }
        public TaskPadImageAlignment ImageAlignment { get; set; }
        public string ObjectID { get; set; }
        public int TaskpadID { get; set; }
        public TaskPadButtonType Type { get; set; }
        public string Command { get; set; }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
