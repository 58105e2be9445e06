/*
 * Describes a task pad and derives two flags from its ID: ID 1 marks the register default pad and
 * ID 2 the custom-button view. The ID setter keeps both flags in step, and the constructor clears
 * them, so a fresh instance with ID 0 reports neither.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
namespace SelneRia.POS.Models.Transaction
{
    // To track integer ids programatically
    public class TaskPadModel : CacheableModelBase, ITaskPad
    {
        public const int RegisterDefaultID = 1;
        public const int CustomButtonViewID = 2;

        // Private Fields  
        private int id;
        
        // Construction code
        public TaskPadModel()
        {
            IsCustomButton = false;
            IsRegisterDefault = false;
        }

        // Public Properties

        //explicitly define the key
        public int HQID { get; set; }

        [Key]
        public int ID
        {
            get
            {
                return id;
            }

            set
            {
                if (id != value)
                {
                    id = value;
                    // Setting ID to 1 gives IsRegisterDefault true and IsCustomButton false,
                    // setting 2 gives the reverse, and any other value clears both.
                    IsRegisterDefault = id == TaskPadModel.RegisterDefaultID;
                    IsCustomButton = id == TaskPadModel.CustomButtonViewID;
                }
            }
        }
        public int Layout { get; set; }
        public string TaskpadName { get; set; }
        public bool IsCustomButton { get; private set; }
        public bool IsRegisterDefault { get; private set; }
    }


}
