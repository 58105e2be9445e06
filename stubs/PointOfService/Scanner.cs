// Stand-in for Microsoft.PointOfService (POS for .NET): a simulated bar code scanner. Nobody scans here,
// so it raises no data event and its scan data stay empty.
namespace Microsoft.PointOfService
{
    public class Scanner : PosCommon
    {
        public Scanner(DeviceInfo device) : base(device)
        {
        }

        public bool DecodeData { get; set; }

        public byte[] ScanData { get; } = new byte[0];

        public byte[] ScanDataLabel { get; } = new byte[0];

        public BarCodeSymbology ScanDataType { get; } = BarCodeSymbology.Unknown;
    }
}
