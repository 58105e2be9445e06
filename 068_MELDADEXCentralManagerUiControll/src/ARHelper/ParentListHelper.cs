/*
 * Implements the parent-list and parent-form contracts with members that always throw
 * NotSupportedException, so Navigate and SynchRecord calls fail at once.
 */
using System;
using MELDADEX.APP.Forms;

namespace MELDADEX.Central.Manager.UiControllers.ARHelper
{
    public class ParentListHelper : IParentList, IParentForm
    {
        public int Navigate(int action, int current, int param)
        {
            throw new NotSupportedException();
        }

        public void SynchRecord(int ID, int param)
        {
            throw new NotSupportedException();
        }
    }
}
