using System;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// A custom attribute to form form a number because enum can not be used to assign string value's.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class NumberAttribute : Attribute
    {
        #region Variable Declarations

        /// <summary>
        /// Pairs an int key with display text on a class. Only one is allowed per class, and
        /// subclasses do not inherit it.
        /// </summary>
        private int _number;
        /// <summary>
        /// Name starts empty, so it reads non-null unless null is assigned or passed in.
        /// </summary>
        private string _name = String.Empty;

        #endregion Variable Declarations

        /// <summary>
        /// Get or Set the Number Key.
        /// </summary>
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        /// <summary>
        /// Get or set the Text associate with the number.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #region Constructors and desctructors.

        /// <summary>
        /// Default number attribute constructor.
        /// </summary>
        public NumberAttribute()
        { }

        /// <summary>
        /// NumberAttribute Constructor with specific key as input.
        /// </summary>
        /// <param name="number"></param>
        public NumberAttribute(int number)
        {
            // The number-only constructor leaves Name as an empty string.
            _number = number;
        }

        /// <summary>
        /// NumberAttribute Constructor with specific key and text as input.
        /// </summary>
        /// <param name="number"></param>
        /// <param name="name"></param>
        public NumberAttribute(int number, string name)
        {
            _number = number;
            _name = name;
        }

        #endregion Constructors and desctructors.
    }
}
