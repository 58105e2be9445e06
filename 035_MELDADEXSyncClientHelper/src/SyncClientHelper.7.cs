using System;

namespace MELDADEX.SyncClientHelper
{
    public partial class SyncClientHelper : IDisposable
    {
    }
}
