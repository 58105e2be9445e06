/*
 * Holds one charge row as a change-notifying model that also implements ICharge. Each setter
 * raises a notification only when its value actually changes. Clone and copy-from transfer the
 * eleven stored properties, but not ItemTax, and ToString shows the charge by its Code.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Factories;
using SelneRia.Loyalty.Common.Validations;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.Loyalty.Common.PosModels
{
    /// <summary>Represents POA_Charge table</summary>
    public class POA_ChargeModel : ModelBase, ICharge
    {
        #region Constructors

        public POA_ChargeModel()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>(NOT NULL)</summary>
        public int Assignment
        {
            // Compares the old and new value and notifies only on a change. The remaining setters
            // follow the same pattern, so setting an equal value raises nothing.
            get => assignment;
            set
            {
                if (assignment != value)
                {
                    assignment = value;
                    OnPropertyChanged(AssignmentProperty);
                }
            }
        }

        /// <summary>(NOT NULL)</summary>
        public string Code
        {
            get => code;
            set
            {
                if (code != value)
                {
                    code = value;
                    OnPropertyChanged(CodeProperty);
                }
            }
        }

        /// <summary>(NOT NULL)</summary>
        public string Description
        {
            get => description;
            set
            {
                if (description != value)
                {
                    description = value;
                    OnPropertyChanged(DescriptionProperty);
                }
            }
        }

        /// <summary>(NOT NULL)</summary>
        public string ExtCode
        {
            get => extCode;
            set
            {
                if (extCode != value)
                {
                    extCode = value;
                    OnPropertyChanged(ExtCodeProperty);
                }
            }
        }

        /// <summary>(NOT NULL)</summary>
        public string ExtendedDescription
        {
            get => extendedDescription;
            set
            {
                if (extendedDescription != value)
                {
                    extendedDescription = value;
                    OnPropertyChanged(ExtendedDescriptionProperty);
                }
            }
        }

        /// <summary>Implements <see cref="ITransaction.HQId" />(NULL-able)</summary>
        public int? HQId
        {
            get => hQId;
            set
            {
                // For the nullable HQId, null compared with null is equal, so assigning null twice
                // raises a single notification at most.
                if (hQId != value)
                {
                    hQId = value;
                    OnPropertyChanged(HQIdProperty);
                }
            }
        }

        /// <summary>Implements <see cref="IModel.ID" />(PRIMARY KEY, NOT NULL)</summary>
        [Key]
        public int ID
        {
            // Integer primary key marked with [Key]. OnClone and OnCloneFrom copy it, so a copy
            // carries the source's identity.
            get => iD;
            set
            {
                if (iD != value)
                {
                    iD = value;
                    OnPropertyChanged(IDProperty);
                }
            }
        }

        /// <summary>(NOT NULL)</summary>
        public bool Inactive
        {
            get => inactive;
            set
            {
                if (inactive != value)
                {
                    inactive = value;
                    OnPropertyChanged(InactiveProperty);
                }
            }
        }

        /// <summary>(NOT NULL)</summary>
        public System.DateTime LastUpdated
        {
            get => lastUpdated;
            set
            {
                // DateTime equality compares ticks only, so a value that differs from the stored
                // one only in Kind counts as unchanged and raises no notification.
                if (lastUpdated != value)
                {
                    lastUpdated = value;
                    OnPropertyChanged(LastUpdatedProperty);
                }
            }
        }

        /// <summary>(NOT NULL)</summary>
        public int Priority
        {
            get => priority;
            set
            {
                if (priority != value)
                {
                    priority = value;
                    OnPropertyChanged(PriorityProperty);
                }
            }
        }

        /// <summary>(NOT NULL)</summary>
        public int TaxGroupID
        {
            get => taxGroupID;
            set
            {
                if (taxGroupID != value)
                {
                    taxGroupID = value;
                    OnPropertyChanged(TaxGroupIDProperty);
                }
            }
        }

        /// <summary>Implements <see cref="ICharge.ItemTax" /></summary>
        public IItemTax ItemTax { get; set; }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Casts the base Factory with as, which yields null when Factory is not a
        /// POA_ChargeFactory.
        /// </summary>
        protected POA_ChargeFactory POA_ChargeFactory => Factory as POA_ChargeFactory;

        #endregion

        #region Public Methods

        /// <summary>Implements <see cref="object.ToString()" />. Returns the <see cref="Code" /></summary>
        public override string ToString()
        {
            // The code field has no initializer, so this returns null until Code is assigned.
            return Code;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Builds a new charge through the setters, copying every stored property. ItemTax stays
        /// unset on the copy.
        /// </summary>
        protected override IModel OnClone()
        {
            return new POA_ChargeModel
            {
                Assignment = Assignment,
                Code = Code,
                Description = Description,
                ExtCode = ExtCode,
                ExtendedDescription = ExtendedDescription,
                HQId = HQId,
                ID = ID,
                Inactive = Inactive,
                LastUpdated = LastUpdated,
                Priority = Priority,
                TaxGroupID = TaxGroupID
            };
        }

        /// <summary>
        /// Copies onto this existing instance, so the same object keeps its subscribers while
        /// taking the source's values. Only properties that differ raise notifications.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var model = source as POA_ChargeModel;
            // Any source that is not a POA_ChargeModel is refused before any property is changed,
            // so a failed call leaves this instance untouched.
            if (model == null)
            {
                throw new System.Exception($"Cannot clone from \"{source.GetType().Name}\"");
            }

            Assignment = model.Assignment;
            Code = model.Code;
            Description = model.Description;
            ExtCode = model.ExtCode;
            ExtendedDescription = model.ExtendedDescription;
            HQId = model.HQId;
            ID = model.ID;
            Inactive = model.Inactive;
            LastUpdated = model.LastUpdated;
            Priority = model.Priority;
            TaxGroupID = model.TaxGroupID;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Backing fields take their type defaults: 0, false and DateTime.MinValue, with null for
        /// the strings and for hQId. Unlike AcceleratorModel, no string starts as "".
        /// </summary>
        private int assignment;
        private string code;
        private string description;
        private string extCode;
        private string extendedDescription;
        private int? hQId;
        private int iD;
        private bool inactive;
        private System.DateTime lastUpdated;
        private int priority;
        private int taxGroupID;

        #endregion

        #region Constants

        /// <summary>
        /// These names are passed to OnPropertyChanged by the setters and must match the property
        /// names.
        /// </summary>
        public const string AssignmentProperty = "Assignment";
        public const string CodeProperty = "Code";
        public const string DescriptionProperty = "Description";
        public const string ExtCodeProperty = "ExtCode";
        public const string ExtendedDescriptionProperty = "ExtendedDescription";
        public const string HQIdProperty = "HQId";
        public const string IDProperty = "ID";
        public const string InactiveProperty = "Inactive";
        public const string LastUpdatedProperty = "LastUpdated";
        public const string PriorityProperty = "Priority";
        public const string TaxGroupIDProperty = "TaxGroupID";

        #endregion
    } // +class POA_ChargeModel
} // namespace SelneRia.Loyalty.Common.PosModels
