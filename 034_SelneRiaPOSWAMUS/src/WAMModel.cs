namespace SelneRia.POS.WAM.US
{
    using System;
    using System.Windows.Threading;
    using Microsoft.PointOfService;
    using SelneRia.POS.Core.Shared.Contracts.ViewModels;
    using SelneRia.POS.Core.Shared.Services;

    using Scale = Microsoft.PointOfService.Scale;

    /// <summary>Integrated scale logic to connect pos and wam.
    /// </summary>
    public class WAMModel
    {
        #region Fields

        /// <summary>Holds the POS explorer.
        /// </summary>
        private PosExplorer _posExplorer;

        /// <summary>Holds the service provider used to resolve the POS interfaces.
        /// </summary>
        private ServiceProvider _serviceProvider = ServiceProvider.Instance;

        /// <summary>This interface is for getting data around the header of the transaction.
        /// </summary>
        private Core.Shared.Contracts.Models.ITransaction Transaction = null;

        /// <summary>This interface is for getting data or acting on the GUI data elements.
        /// </summary>
        private ITransactionViewModel TransactionViewModel = null;

        /// <summary>This interface is for getting the POS runtime configuration.
        /// </summary>
        private Core.Shared.Contracts.Models.IConfiguration Configuration = null;

        /// <summary>Holds the device connection status
        /// </summary>
        private bool _deviceError;

        /// <summary>Holds the Timeout
        /// </summary>
        private int timeOut;

        /// <summary>Holds the scale name
        /// </summary>
        private string scaleName;

        /// <summary>Holds the scale timeout
        /// </summary>
        private double scaleTimeout;

        /// <summary>Holds the Scale
        /// </summary>
        private Microsoft.PointOfService.Scale scale;
        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="WAMModel"/> class.
        /// </summary>
        public WAMModel()
        {
        }
        #endregion

        #region Properties

        /// <summary>Gets or sets the name of the device.</summary>
        /// <value>The name of the device.</value>
        public string DeviceName
        {
            get;
            set;
        }

        /// <summary>Gets or sets a value indicating whether this instance is enable.</summary>
        /// <value><c>true</c> if this instance is enable; otherwise, <c>false</c>.</value>
        public bool IsEnable
        {
            get;
            set;
        }

        /// <summary>    Gets the message box.
        /// </summary>
        /// <value>  The message box.</value>
        public object MessageBox { get; private set; }

        /// <summary>    Gets the state of the control.
        /// </summary>
        /// <value>  The state of the control.</value>
        public object ControlState { get; private set; }

        /// <summary>Holds the timer that polls the scale.
        /// </summary>
        private DispatcherTimer ticker = new DispatcherTimer();
        #endregion

        #region Methods

        /// <summary>Initialize Interface Components
        /// </summary>
        public void InitWAM()
        {
            // Each service is resolved only when it is registered. Otherwise its field stays null.
            if (this._serviceProvider.IsRegistered(typeof(Core.Shared.Contracts.Models.ITransaction)))
            {
                this.Transaction = (Core.Shared.Contracts.Models.ITransaction)this._serviceProvider.GetService(typeof(Core.Shared.Contracts.Models.ITransaction));
            }

            if (this._serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                this.TransactionViewModel = (ITransactionViewModel)this._serviceProvider.GetService(typeof(ITransactionViewModel));
            }

            if (this._serviceProvider.IsRegistered(typeof(Core.Shared.Contracts.Models.IConfiguration)))
            {
                this.Configuration = (Core.Shared.Contracts.Models.IConfiguration)this._serviceProvider.GetService(typeof(Core.Shared.Contracts.Models.IConfiguration));
            }

            // An exception at any step ends setup there. Later steps, including starting the
            // timer, are skipped, so the scale may stay open or claimed without being polled.
            try
            {
                // The scale is set up only when a configuration with a register is available.
                if (this.Configuration != null)
                {
                    if (this.Configuration.Register != null)
                    {
                        this.scaleName = string.Empty;
                        // This value serves as the claim timeout and the read timeout in
                        // milliseconds, and it also sets the poll interval.
                        this.scaleTimeout = 100;
                        this.DeviceName = this.scaleName;
                        PosExplorer posExplorer = new PosExplorer();
                        posExplorer.GetDevices();
                        // When no scale device is found, setup stops quietly and the timer never
                        // starts.
                        DeviceInfo scaleDevice = posExplorer.GetDevice("Scale");
                        if (scaleDevice != null)
                        {
                            PosCommon scaleInstance = posExplorer.CreateInstance(scaleDevice);
                            if (scaleInstance != null)
                            {
                                this.scale = (Scale)(object)scaleInstance;
                                // The steps run in device order: open, then claim exclusive
                                // access, then enable, then turn on data events. Claiming or
                                // enabling before the earlier step fails.
                                this.scale.Open();
                                this.scale.Claim((int)this.scaleTimeout);
                                this.scale.DeviceEnabled = true;
                                // IsEnable becomes true only after enabling succeeds, so an
                                // earlier failure leaves it false.
                                this.IsEnable = true;
                                // With AsyncMode off, ReadWeight returns the weight synchronously
                                // and blocks for up to the timeout.
                                this.scale.AsyncMode = false;
                                this.scale.DataEventEnabled = true;
                                this.scale.ReadWeight((int)this.scaleTimeout);
                                // The poll interval is the read timeout plus 100 ms, so with a
                                // timeout of 100 a tick fires every 200 ms and one blocking read
                                // can finish before the next tick.
                                this.ticker.Interval = TimeSpan.FromMilliseconds((int)this.scaleTimeout + 100);
                                this.ticker.Tick += this.Ticker_Tick;
                                this.ticker.Start();
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>Handles the Tick event of the Ticker control.
        /// Reads the scale state, or during a return clears any automatic weight.
        /// Errors are ignored.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Ticker_Tick(object sender, EventArgs e)
        {
            // A null transaction or an unavailable scale throws here, and the tick then ends
            // without changing anything.
            try
            {
                // Outside a return, a tick only reads the scale state and changes nothing in the
                // sale.
                if (!this.Transaction.Transaction_IsReturn)
                {
                    Microsoft.PointOfService.ControlState state = this.scale.State;
                }
                else
                {
                    // Only a nonzero weight that was captured automatically is zeroed, so a weight
                    // keyed in by hand survives a return.
                    if (this.Transaction.Weight != 0 && this.Transaction.IsWeightAutomatic)
                    {
                        this.Transaction.Weight = 0;
                    }

                    // The flag and unit are reset on every tick during a return, even when the
                    // weight was kept, so a kept manual weight is left unmarked and without a
                    // unit.
                    this.Transaction.IsWeightAutomatic = false;
                    this.Transaction.WeightUnit = string.Empty;
                }
            }
            catch
            {
            }
        }

        /// <summary>Handles the Status Event of the Scale control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="StatusUpdateEventArgs" /> instance containing the event data.</param>
        private void Scale_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
        }

        /// <summary>Handles the DataEvent event of the Scale control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataEventArgs" /> instance containing the event data.</param>
        private void Scale_DataEvent(object sender, DataEventArgs e)
        {
        }

        /// <summary>Handles the ErrorEvent event of the Scale control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DeviceErrorEventArgs" /> instance containing the event data.</param>
        private void Scale_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {
        }
        #endregion
    }

    /// <summary>
    /// Interface Logic
    /// </summary>
    internal interface IConfiguration
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the register.
        /// </summary>
        /// <value>
        /// The register.
        /// </value>
        object Register { get; set; }

        #endregion
    }

    /// <summary>
    /// Interface Logic
    /// </summary>
    internal interface ITransaction
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        object Configuration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is weight automatic.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is weight automatic; otherwise, <c>false</c>.
        /// </value>
        bool IsWeightAutomatic { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [transaction is return].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [transaction is return]; otherwise, <c>false</c>.
        /// </value>
        bool Transaction_IsReturn { get; set; }

        /// <summary>
        /// Gets or sets the weight.
        /// </summary>
        /// <value>
        /// The weight.
        /// </value>
        double Weight { get; set; }

        /// <summary>
        /// Gets or sets the weight unit.
        /// </summary>
        /// <value>
        /// The weight unit.
        /// </value>
        object WeightUnit { get; set; }
        #endregion
    }
}
