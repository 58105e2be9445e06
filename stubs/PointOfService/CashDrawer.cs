// Stand-in for Microsoft.PointOfService (POS for .NET): a simulated cash drawer. It opens when asked and
// reports that through a status update; nobody shuts it here, so it stays open.
namespace Microsoft.PointOfService
{
    public class CashDrawer : PosCommon
    {
        public const int StatusClosed = 0;
        public const int StatusOpen = 1;

        public CashDrawer(DeviceInfo device) : base(device)
        {
        }

        public bool DrawerOpened { get; private set; }

        public void OpenDrawer()
        {
            CheckEnabled();
            DrawerOpened = true;
            OnStatusUpdate(StatusOpen);
        }
    }
}
