using System;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// A custom attribute to form form a text property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class NameAttribute : Attribute
    {
        #region Variable Declarations

        /// <summary>
        /// Only one is allowed per class, and subclasses do not inherit it. Name starts empty, so
        /// it reads non-null unless null is assigned.
        /// </summary>
        private string _name = String.Empty;

        #endregion Variable Declarations

        /// <summary>
        /// Get or Set the Text Property.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        #region Constructors and desctructors.

        /// <summary>
        /// Default text attribute constructor.
        /// </summary>
        public NameAttribute()
        { }

        /// <summary>
        /// NameAttribute Constructor with specific text as input.
        /// </summary>
        /// <param name="name"></param>
        public NameAttribute(string name)
        {
            _name = name;
        }

        #endregion Constructors and desctructors.
    }
}
