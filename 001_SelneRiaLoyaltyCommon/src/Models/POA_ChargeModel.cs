/*
 * Holds one charge record and implements ICharge. Each setter compares the new value with the
 * stored one and raises OnPropertyChanged with the matching name constant only when they differ.
 * Cloning copies the eleven backed properties either into a new instance or onto an existing one.
 * ItemTax is left out of both clone paths. The factory that owns the model is exposed as
 * POA_ChargeFactory.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Enums;
using SelneRia.Loyalty.Common.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Models;
using System;

namespace SelneRia.Loyalty.Common.Models
{
    public class POA_ChargeModel : ModelBase, ICharge
    {
        /// <summary>
        /// These strings are what OnPropertyChanged reports, so each must stay equal to its
        /// property's name for listeners matching by name.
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

        private int assignment;

        private string code;

        private string description;

        private string extCode;

        private string extendedDescription;

        /// <summary>
        /// Nullable, so the setter's lifted comparison treats null to null as unchanged, while null
        /// to 5 or 5 to null raises a notification.
        /// </summary>
        private int? hQId;

        private int iD;

        private bool inactive;

        private DateTime lastUpdated;

        private int priority;

        private int taxGroupID;

        public int Assignment
        {
            get { return assignment; }
            set
            {
                if (assignment != value)
                {
                    assignment = value;
                    OnPropertyChanged(AssignmentProperty);
                }
            }
        }

        public string Code
        {
            get { return code; }
            set
            {
                // String inequality compares content, so assigning an equal string held in a
                // different instance raises nothing.
                if (code != value)
                {
                    code = value;
                    OnPropertyChanged(CodeProperty);
                }
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                    OnPropertyChanged(DescriptionProperty);
                }
            }
        }

        public string ExtCode
        {
            get { return extCode; }
            set
            {
                if (extCode != value)
                {
                    extCode = value;
                    OnPropertyChanged(ExtCodeProperty);
                }
            }
        }

        public string ExtendedDescription
        {
            get { return extendedDescription; }
            set
            {
                if (extendedDescription != value)
                {
                    extendedDescription = value;
                    OnPropertyChanged(ExtendedDescriptionProperty);
                }
            }
        }

        public int? HQId
        {
            get { return hQId; }
            set
            {
                if (hQId != value)
                {
                    hQId = value;
                    OnPropertyChanged(HQIdProperty);
                }
            }
        }

        /// <summary>
        /// Marks ID as the key for DataAnnotations-aware consumers; the setter itself does not
        /// check uniqueness.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public int ID
        {
            get { return iD; }
            set
            {
                if (iD != value)
                {
                    iD = value;
                    OnPropertyChanged(IDProperty);
                }
            }
        }

        public bool Inactive
        {
            get { return inactive; }
            set
            {
                if (inactive != value)
                {
                    inactive = value;
                    OnPropertyChanged(InactiveProperty);
                }
            }
        }

        public DateTime LastUpdated
        {
            get { return lastUpdated; }
            set
            {
                // DateTime inequality compares ticks only, so changing just the Kind of an equal
                // time raises no notification.
                if (lastUpdated != value)
                {
                    lastUpdated = value;
                    OnPropertyChanged(LastUpdatedProperty);
                }
            }
        }

        public int Priority
        {
            get { return priority; }
            set
            {
                if (priority != value)
                {
                    priority = value;
                    OnPropertyChanged(PriorityProperty);
                }
            }
        }

        public int TaxGroupID
        {
            get { return taxGroupID; }
            set
            {
                if (taxGroupID != value)
                {
                    taxGroupID = value;
                    OnPropertyChanged(TaxGroupIDProperty);
                }
            }
        }

        /// <summary>
        /// An auto-property: setting it raises no change notification, and neither clone method
        /// copies it.
        /// </summary>
        public IItemTax ItemTax { get; set; }

        /// <summary>
        /// Returns Code, which may be null for a model whose code was never set.
        /// </summary>
        public override string ToString()
        {
            return Code;
        }
        /// <summary>
        /// The "as" cast yields null when the factory is absent or of another type.
        /// </summary>
        protected POA_ChargeFactory POA_ChargeFactory
        {
            get { return base.Factory as POA_ChargeFactory; }
        }
        /// <summary>
        /// The object initializer runs each setter on the new instance, so it raises notifications
        /// for every value that differs from the field's default.
        /// </summary>
        protected override IModel OnClone()
        {
            return new POA_ChargeModel
            {
                Assignment = this.Assignment,
                Code = this.Code,
                Description = this.Description,
                ExtCode = this.ExtCode,
                ExtendedDescription = this.ExtendedDescription,
                HQId = this.HQId,
                ID = this.ID,
                Inactive = this.Inactive,
                LastUpdated = this.LastUpdated,
                Priority = this.Priority,
                TaxGroupID = this.TaxGroupID,
            };
        }

        /// <summary>
        /// A source of another type throws. A null source also fails, because "as" gives null and
        /// the message then calls GetType on null.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var copy = source as POA_ChargeModel;
            if (copy == null)
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));

            // Assigning through setters means only fields whose values actually change raise
            // notifications on this instance.
            Assignment = copy.Assignment;
            Code = copy.Code;
            Description = copy.Description;
            ExtCode = copy.ExtCode;
            ExtendedDescription = copy.ExtendedDescription;
            HQId = copy.HQId;
            ID = copy.ID;
            Inactive = copy.Inactive;
            LastUpdated = copy.LastUpdated;
            Priority = copy.Priority;
            TaxGroupID = copy.TaxGroupID;
        }
    }
}
