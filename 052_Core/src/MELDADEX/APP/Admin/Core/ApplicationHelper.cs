/*
 * Declares an empty helper class with only a parameterless constructor.
 */
using System.Windows.Forms;

using MELDADEX.APP.Common;

namespace MELDADEX.APP.Admin.Core
{
    public class ApplicationHelper
    {
        public ApplicationHelper()
        {
        }
    }
}
