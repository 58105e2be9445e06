using System;

namespace ARAddin.Core
{
    /// <summary>
    /// The field of a record that changed.
    /// </summary>
    public class FieldChangedEventArgs : EventArgs
    {
        public FieldChangedEventArgs(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; }
    }
}
