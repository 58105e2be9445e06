/*
 * Carries the changed field's name, stored as passed and never changed afterwards.
 */
using System;

namespace MELDADEX.APP.BO
{
    public class FieldChangedEventArgs : EventArgs
    {
        public FieldChangedEventArgs(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; }
    }
}
