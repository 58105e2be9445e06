// Stand-in for Microsoft.PointOfService (POS for .NET): a simulated bar code scanner. Nobody scans
// here; a label read with Scanner.Scan reaches every scanner that is claimed and enabled as its
// scan data and a data event.
using System.Collections.Generic;
using System.Text;

namespace Microsoft.PointOfService
{
    public class Scanner : PosCommon
    {
        private static readonly List<Scanner> scanners = new List<Scanner>();

        public Scanner(DeviceInfo device) : base(device)
        {
            lock (scanners)
                scanners.Add(this);
        }

        public bool DecodeData { get; set; }

        public byte[] ScanData { get; private set; } = new byte[0];

        public byte[] ScanDataLabel { get; private set; } = new byte[0];

        public BarCodeSymbology ScanDataType { get; private set; } = BarCodeSymbology.Unknown;

        /// <summary>
        /// The simulated scanner reads a label: the data event waits until data events are enabled.
        /// </summary>
        public static void Scan(string label, BarCodeSymbology symbology)
        {
            Scanner[] claimed;
            lock (scanners)
                claimed = scanners.FindAll(s => s.Claimed && s.DeviceEnabled).ToArray();
            foreach (Scanner scanner in claimed)
            {
                scanner.ScanData = scanner.ScanDataLabel = Encoding.ASCII.GetBytes(label);
                scanner.ScanDataType = symbology;
                scanner.QueueEvent(new DataEventArgs(0));
            }
        }
    }
}
