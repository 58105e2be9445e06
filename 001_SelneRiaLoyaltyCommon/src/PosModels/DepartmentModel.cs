/*
 * Represents a department with an ID, name and code, and as a RootModelBase<CategoryModel> it
 * supplies its child categories on request. Setters store and notify only on change; OnClone and
 * OnCloneFrom copy the three values, and OnGetChildren asks the department factory for the
 * categories belonging to this ID.
 */
#region Using Declarations

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using SelneRia.Loyalty.Common.Factories;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;

#endregion // Using Declarations



namespace SelneRia.Loyalty.Common.PosModels
{
    /// <summary>
    /// DepartmentModel
    /// </summary>
    public class DepartmentModel : RootModelBase<CategoryModel>
    {
        #region Property Names

        public const string IDProperty = "ID";

        public const string NameProperty = "Name";

        public const string CodeProperty = "Code";

        #endregion // Property Names

        #region Fields

        private int iD;
        private string name;
        private string code;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// [Key] marks ID; OnGetChildren uses it as the lookup value, so changing ID changes which
        /// categories are returned next.
        /// </summary>
        [Key]
        public int ID
        {
            get { return iD; }
            set {
                if (iD != value)
                {
                    iD = value;
                    OnPropertyChanged(IDProperty);
                }
            }
        }

        public string Name
        {
            get { return name; }
            set {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged(NameProperty);
                }
            }
        }

        public string Code
        {
            get { return code; }
            set {
                if (code != value)
                {
                    code = value;
                    OnPropertyChanged(CodeProperty);
                }
            }
        }

        protected DepartmentFactory DepartmentFactory
        {
            // Narrows the base Factory by as-cast; null when Factory is missing or of another
            // type.
            get { return (Factory as DepartmentFactory); }
        }

        #endregion // Properties

        #region IModel Overrides

        /// <summary>
        /// Implementation for cloning 
        /// </summary>
        protected override IModel OnClone()
        {
            // Copies only ID, Name and Code; the clone gets its categories through its own
            // OnGetChildren, not from this instance.
            return new DepartmentModel()
            {
                ID = this.ID,
                Name = this.Name,
                Code = this.Code,
            };
        }

        /// <summary>
        /// Implementation for cloning from a specified source object
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var sourceT = source as DepartmentModel;
            if (sourceT == null)
            {
                throw new Exception(String.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            this.ID = sourceT.ID;
            this.Name = sourceT.Name;
            this.Code = sourceT.Code;
            
        }

        protected override IEnumerable<CategoryModel> OnGetChildren()
        {
            // No result is cached here: each call queries by the current ID, and if
            // DepartmentFactory is null the call throws NullReferenceException.
            return DepartmentFactory.GetChildren(ID);
        }

        #endregion // IModel Overrides
    }
}
