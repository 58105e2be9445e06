// Stand-in for Microsoft.PointOfService (POS for .NET): the device explorer. No OPOS or POS for .NET
// service object is installed here; the explorer lists one simulated device of each kind, whose logical
// name is the kind itself ("PosPrinter", "LineDisplay", "Scale", "Scanner", "CashDrawer"), so a register
// that names one of those reaches it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.PointOfService
{
    public enum DeviceCompatibilities
    {
        Opos,
        CompatibilityLevel1,
        OposAndCompatibilityLevel1
    }

    public static class DeviceType
    {
        public const string CashDrawer = "CashDrawer";
        public const string LineDisplay = "LineDisplay";
        public const string PosPrinter = "PosPrinter";
        public const string Scale = "Scale";
        public const string Scanner = "Scanner";
    }

    public class DeviceInfo
    {
        internal DeviceInfo(string type)
        {
            Type = type;
            ServiceObjectName = type + " Simulator";
            Description = "Simulated " + type;
            LogicalNames = new[] { type };
        }

        public string Type { get; }

        public string ServiceObjectName { get; }

        public string Description { get; }

        public string[] LogicalNames { get; }
    }

    public class DeviceCollection : ReadOnlyCollection<DeviceInfo>
    {
        internal DeviceCollection(IList<DeviceInfo> devices) : base(devices)
        {
        }
    }

    public class PosExplorer
    {
        private static readonly DeviceInfo[] installed =
        {
            new DeviceInfo(DeviceType.CashDrawer),
            new DeviceInfo(DeviceType.LineDisplay),
            new DeviceInfo(DeviceType.PosPrinter),
            new DeviceInfo(DeviceType.Scale),
            new DeviceInfo(DeviceType.Scanner)
        };

        public DeviceCollection GetDevices()
        {
            return new DeviceCollection(installed.ToList());
        }

        /// <summary>
        /// The default device of a kind: here the one simulated device of that kind, or null.
        /// </summary>
        public DeviceInfo GetDevice(string type)
        {
            return installed.FirstOrDefault(d => d.Type == type);
        }

        public DeviceCollection GetDevices(DeviceCompatibilities compatibility)
        {
            return new DeviceCollection(installed.ToList());
        }

        public DeviceCollection GetDevices(string type)
        {
            return new DeviceCollection(installed.Where(d => d.Type == type).ToList());
        }

        public PosCommon CreateInstance(DeviceInfo device)
        {
            switch (device?.Type)
            {
                case DeviceType.CashDrawer: return new CashDrawer(device);
                case DeviceType.LineDisplay: return new LineDisplay(device);
                case DeviceType.PosPrinter: return new PosPrinter(device);
                case DeviceType.Scale: return new Scale(device);
                case DeviceType.Scanner: return new Scanner(device);
                default: throw new ArgumentException("No service object for device type " + device?.Type + ".", nameof(device));
            }
        }
    }
}
