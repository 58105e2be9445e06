// Stand-in for Microsoft.PointOfService (POS for .NET): what every device shares. A device must be
// opened, then claimed, then enabled, in that order, and its calls check that order as the UnifiedPOS
// rules ask. Data events wait while data events are disabled or frozen, and disable data events as
// they are delivered.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.PointOfService
{
    public enum ControlState
    {
        Closed,
        Idle,
        Busy,
        Error
    }

    public enum ErrorCode
    {
        Success,
        Closed,
        Claimed,
        NotClaimed,
        Disabled,
        Illegal,
        NoExist,
        Timeout,
        Failure,
        Extended
    }

    public class PosControlException : Exception
    {
        public PosControlException(string message, ErrorCode errorCode, int errorCodeExtended = 0) : base(message)
        {
            ErrorCode = errorCode;
            ErrorCodeExtended = errorCodeExtended;
        }

        public ErrorCode ErrorCode { get; }

        public int ErrorCodeExtended { get; }
    }

    public class StatusUpdateEventArgs : EventArgs
    {
        public StatusUpdateEventArgs(int status)
        {
            Status = status;
        }

        public int Status { get; }
    }

    public class DataEventArgs : EventArgs
    {
        public DataEventArgs(int status)
        {
            Status = status;
        }

        public int Status { get; }
    }

    public class DirectIOEventArgs : EventArgs
    {
    }

    public class DeviceErrorEventArgs : EventArgs
    {
        public DeviceErrorEventArgs(ErrorCode errorCode, int errorCodeExtended)
        {
            ErrorCode = errorCode;
            ErrorCodeExtended = errorCodeExtended;
        }

        public ErrorCode ErrorCode { get; }

        public int ErrorCodeExtended { get; }
    }

    public delegate void StatusUpdateEventHandler(object sender, StatusUpdateEventArgs e);

    public delegate void DataEventHandler(object sender, DataEventArgs e);

    public delegate void DirectIOEventHandler(object sender, DirectIOEventArgs e);

    public delegate void DeviceErrorEventHandler(object sender, DeviceErrorEventArgs e);

    public abstract class PosCommon
    {
        private readonly DeviceInfo device;
        private readonly Queue<EventArgs> pendingEvents = new Queue<EventArgs>();
        private bool deviceEnabled;
        private bool dataEventEnabled;
        private bool freezeEvents;

        protected PosCommon(DeviceInfo device)
        {
            this.device = device;
        }

        public string DeviceName => device.ServiceObjectName;

        public string DeviceDescription => device.Description;

        public ControlState State { get; protected set; } = ControlState.Closed;

        public bool Claimed { get; private set; }

        public bool DeviceEnabled
        {
            get { return deviceEnabled; }
            set
            {
                if (value)
                    CheckClaimed();
                deviceEnabled = value;
            }
        }

        public bool DataEventEnabled
        {
            get { return dataEventEnabled; }
            set
            {
                dataEventEnabled = value;
                DeliverEvents();
            }
        }

        public bool FreezeEvents
        {
            get { return freezeEvents; }
            set
            {
                freezeEvents = value;
                DeliverEvents();
            }
        }

        public event StatusUpdateEventHandler StatusUpdateEvent;

        public event DirectIOEventHandler DirectIOEvent;

        public event DataEventHandler DataEvent;

        public event DeviceErrorEventHandler ErrorEvent;

        public void Open()
        {
            if (State != ControlState.Closed)
                throw new PosControlException(DeviceName + " is already open.", ErrorCode.Illegal);
            State = ControlState.Idle;
        }

        public void Claim(int timeout)
        {
            if (State == ControlState.Closed)
                throw new PosControlException(DeviceName + " is not open.", ErrorCode.Closed);
            // The timeout is ignored and the claim always succeeds at once, whereas the library
            // waits up to timeout milliseconds for another holder to release the device and then
            // fails with ErrorCode.Timeout.
            Claimed = true;
        }

        public void Release()
        {
            if (!Claimed)
                throw new PosControlException(DeviceName + " is not claimed.", ErrorCode.Illegal);
            deviceEnabled = false;
            Claimed = false;
        }

        public void Close()
        {
            if (State == ControlState.Closed)
                throw new PosControlException(DeviceName + " is not open.", ErrorCode.Closed);
            deviceEnabled = false;
            Claimed = false;
            pendingEvents.Clear();
            State = ControlState.Closed;
        }

        /// <summary>
        /// Drops the input that waits for delivery.
        /// </summary>
        public void ClearInput()
        {
            CheckClaimed();
            pendingEvents.Clear();
        }

        protected void CheckClaimed()
        {
            if (State == ControlState.Closed)
                throw new PosControlException(DeviceName + " is not open.", ErrorCode.Closed);
            if (!Claimed)
                throw new PosControlException(DeviceName + " is not claimed.", ErrorCode.NotClaimed);
        }

        protected void CheckEnabled()
        {
            CheckClaimed();
            if (!deviceEnabled)
                throw new PosControlException(DeviceName + " is not enabled.", ErrorCode.Disabled);
        }

        protected void OnStatusUpdate(int status)
        {
            // Status updates skip the queue and fire even while FreezeEvents is true, whereas the
            // library holds every kind of event while events are frozen.
            StatusUpdateEvent?.Invoke(this, new StatusUpdateEventArgs(status));
        }

        /// <summary>
        /// Queues a data or error event and delivers it when data events are enabled and not frozen.
        /// </summary>
        protected void QueueEvent(EventArgs e)
        {
            pendingEvents.Enqueue(e);
            DeliverEvents();
        }

        private void DeliverEvents()
        {
            while (dataEventEnabled && !freezeEvents && pendingEvents.Count > 0)
            {
                EventArgs e = pendingEvents.Dequeue();
                if (e is DataEventArgs data)
                {
                    dataEventEnabled = false;
                    DataEvent?.Invoke(this, data);
                }
                else if (e is DeviceErrorEventArgs error)
                    ErrorEvent?.Invoke(this, error);
            }
        }

        /// <summary>
        /// Where a simulated output device keeps what it shows or prints: a text file named after the
        /// device in the Microsoft.PointOfService folder under the temporary folder.
        /// </summary>
        protected string OutputPath()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Microsoft.PointOfService");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, device.Type + ".txt");
        }
    }
}
