/*
 * Holds one reason-code row as a change-notifying model. It has no parent, no child entries and no
 * rule-specific validation. Each setter stores its value and raises a notification only on a real
 * change. OnClone and OnCloneFrom copy all seven properties, including the key, so a clone carries
 * the source's identity.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Factories;
using SelneRia.Loyalty.Common.Validations;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.Loyalty.Resources;

namespace SelneRia.Loyalty.Common.PosModels
{
    public class ReasonCodeModel : ModelBase
    {
        #region Constants
        /// <summary>
        /// These names are raised by the setters and must equal the property names they announce.
        /// </summary>
        public const string IDProperty = "ID";
        public const string HQIDProperty = "HQID";
        public const string CodeProperty = "Code";
        public const string DescriptionProperty = "Description";
        public const string TypeProperty = "Type";
        public const string StartDateProperty = "StartDate";
        public const string EndDateProperty = "EndDate";
        #endregion

        #region Private Properties
        /// <summary>
        /// Fields hold type defaults until set: 0 for the numbers, null for Code and Description,
        /// and DateTime.MinValue for both dates.
        /// </summary>
        private int iD;
        private int hQID;
        private string code;
        private string description;
        private int type;
        private DateTime startDate;
        private DateTime endDate;
        #endregion

        #region Public Properties
        /// <summary>
        /// Integer primary key, copied along with everything else when the model is cloned.
        /// </summary>
        [Key]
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
        public int HQID
        {
            get { return hQID; }
            set
            {
                if (hQID != value)
                {
                    hQID = value;
                    OnPropertyChanged(HQIDProperty);
                }
            }
        }
        public string Code
        {
            get { return code; }
            set
            {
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
        /// <summary>
        /// Type is stored as a raw int and is not mapped to an enum here, so any integer is
        /// accepted.
        /// </summary>
        public int Type
        {
            get { return type; }
            set
            {
                if (type != value)
                {
                    type = value;
                    OnPropertyChanged(TypeProperty);
                }
            }
        }
        /// <summary>
        /// StartDate and EndDate are compared with DateTime equality, which looks at ticks only, so
        /// a change of Kind alone raises no notification.
        /// </summary>
        public DateTime StartDate
        {
            get { return startDate; }
            set
            {
                if (startDate != value)
                {
                    startDate = value;
                    OnPropertyChanged(StartDateProperty);
                }
            }
        }
        public DateTime EndDate
        {
            get { return endDate; }
            set
            {
                if (endDate != value)
                {
                    endDate = value;
                    OnPropertyChanged(EndDateProperty);
                }
            }
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Casts the base Factory with as, yielding null when Factory is of another type.
        /// </summary>
        protected ReasonCodeFactory ReasonCodeFactory
        {
            get
            {
                return Factory as ReasonCodeFactory;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Builds a new instance through the setters, so each property that differs from its
        /// default raises a notification on the copy.
        /// </summary>
        protected override IModel OnClone()
        {
            return new ReasonCodeModel
            {
                ID = this.ID,
                HQID = this.HQID,
                Code = this.Code,
                Description = this.Description,
                Type = this.Type,
                StartDate = this.StartDate,
                EndDate = this.EndDate,
            };
        }

        /// <summary>
        /// Overwrites this instance in place through the setters, so only properties that differ
        /// raise notifications. A source of another model type throws before anything is copied.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var model = source as ReasonCodeModel;
            if (model == null)
                throw new System.Exception($"Cannot clone from \"{source.GetType().Name}\"");
            
            ID = model.ID;
            HQID = model.HQID;
            Code = model.Code;
            Description = model.Description;
            Type = model.Type;
            StartDate = model.StartDate;
            EndDate = model.EndDate;
        }
        #endregion
    }
}
