/*
 * Holds a reason code record with notify-on-change properties, a key ID, and a validity range
 * given by a start and end date. Setters raise OnPropertyChanged with their name constant only
 * when the value differs. The clone methods copy all seven properties, either into a new instance
 * or onto an existing ReasonCodeModel.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Factories;
using System;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.Loyalty.Common.Models
{
    public class ReasonCodeModel : ModelBase
    {
        /// <summary>
        /// Passed to OnPropertyChanged, so each value must match its property's name exactly.
        /// </summary>
        public const string IDProperty = "ID";

        public const string HQIDProperty = "HQID";

        public const string CodeProperty = "Code";

        public const string DescriptionProperty = "Description";

        public const string TypeProperty = "Type";

        public const string StartDateProperty = "StartDate";

        public const string EndDateProperty = "EndDate";

        private int iD;

        /// <summary>
        /// A plain int, so an unset value reads as 0 rather than null.
        /// </summary>
        private int hQID;

        private string code;

        private string description;

        private int type;

        private DateTime startDate;

        private DateTime endDate;

        /// <summary>
        /// Marks ID as the key for DataAnnotations-aware consumers.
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
        /// Stored as an int; the setter accepts any value without range checks.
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
        /// The setter does not compare StartDate with EndDate, so the two may be stored in either
        /// order.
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
        /// <summary>
        /// Null when the owning factory is absent or is not a ReasonCodeFactory.
        /// </summary>
        protected ReasonCodeFactory ReasonCodeFactory
        {
            get { return base.Factory as ReasonCodeFactory; }
        }
        /// <summary>
        /// Setters on the new instance fire for every value that differs from its default, for
        /// example a nonzero ID.
        /// </summary>
        protected override IModel OnClone()
        {
            return new ReasonCodeModel()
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
        /// Throws for a source of another type. A null source throws when the message calls
        /// GetType.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var copy = source as ReasonCodeModel;
            if (copy == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            // Assigned through setters, so only changed values raise notifications here.
            this.ID = copy.ID;
            this.HQID = copy.HQID;
            this.Code = copy.Code;
            this.Description = copy.Description;
            this.Type = copy.Type;
            this.StartDate = copy.StartDate;
            this.EndDate = copy.EndDate;
        }
    }
}
