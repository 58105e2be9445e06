/*
 * Holds a timestamp and offers a Validate check that takes a DateTime, plus Reset.
 */
using System;

namespace MELDADEX.APP.Forms
{
    public interface ILookupFormRule
    {
        DateTime TimeStamp { get; }

        bool Validate(DateTime timestamp);
        void Reset();
    }
}
