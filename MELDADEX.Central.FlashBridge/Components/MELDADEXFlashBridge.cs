using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MELDADEX.Central.Data.Managers;
using MELDADEX.Central.Data.Models;
using MELDADEX.Central.FlashBridge.Arguments;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using Newtonsoft.Json;

namespace MELDADEX.Central.FlashBridge.Components
{
    /// <summary>
    /// The job holder of central: a business object (or business command) handed to it is queued, then written on its
    /// own connection, in a DataRootObject envelope, compressed, as one CentralHolderUpstream row for each store of its
    /// destination, where the communication service picks it up for that store. The writing waits
    /// (up to 30 seconds) until the database is free, so a job handed in inside a transaction is
    /// written once that transaction ends.
    /// </summary>
    public sealed class MELDADEXFlashBridge
    {
        private const string SqlInsertHolder =
            "INSERT INTO [CentralHolderUpstream] ([StoreID], [Date], [Job], [SyncGuid]) VALUES (@StoreID, GETDATE(), @Job, @SyncGuid)";

        private readonly ConcurrentQueue<Tuple<object, Guid, Destination>> queue = new ConcurrentQueue<Tuple<object, Guid, Destination>>();
        private const int WriteAttempts = 150;

        private int writing;

        public static MELDADEXFlashBridge Instance { get; } = new MELDADEXFlashBridge();

        private MELDADEXFlashBridge()
        {
        }

        public string ConnectionString { get; private set; }

        public int StoreID { get; private set; }

        /// <summary>
        /// Where the jobs made here come from.
        /// </summary>
        public Destination OriginalSource => new Destination(StoreID);

        /// <summary>
        /// The central-mode settings of the database (whether it works with a central server, and
        /// the server's address).
        /// </summary>
        public static Task<MELDADEXCentralModel> GetMELDADEXCentralModel(string connectionString)
        {
            return new MELDEZODataManager { ConnectionString = connectionString }.GetMELDADEXCentralModel(true);
        }

        /// <summary>
        /// The central-mode settings of the database the holder writes to.
        /// </summary>
        public Task<MELDADEXCentralModel> GetMELDADEXCentralModel()
        {
            return GetMELDADEXCentralModel(ConnectionString);
        }

        public void Initialize(MELDADEXFlashBridgeInitArgument argument)
        {
            ConnectionString = argument.ConnectionString;
            StoreID = argument.StoreID;
        }

        public Task AddJobToHolder(BusinessObject businessObject, Destination destination)
        {
            return Enqueue(businessObject, businessObject.SyncGuid, destination);
        }

        /// <summary>
        /// Writes the job to the holder before it returns.
        /// </summary>
        public void AddJobToHolderSync(BusinessObject businessObject, Destination destination)
        {
            Write(businessObject, businessObject.SyncGuid, destination);
        }

        public Task AddCommandToHolder(string commandName, BusinessCommandParameter parameter, Destination destination, Guid syncGuid)
        {
            return Enqueue(new BusinessCommand { SyncGuid = syncGuid, Name = commandName, Parameter = parameter }, syncGuid, destination);
        }

        private Task Enqueue(object payload, Guid syncGuid, Destination destination)
        {
            queue.Enqueue(Tuple.Create(payload, syncGuid, destination));
            if (Interlocked.CompareExchange(ref writing, 1, 0) == 0)
                Task.Run(() => WriteQueue());
            return Task.CompletedTask;
        }

        private void WriteQueue()
        {
            try
            {
                int attempt = 0;
                while (queue.TryPeek(out var entry))
                {
                    try
                    {
                        Write(entry.Item1, entry.Item2, entry.Item3);
                    }
                    catch (SqlException) when (++attempt < WriteAttempts)
                    {
                        // The database is busy (a transaction still holds it): try again shortly.
                        Thread.Sleep(200);
                        continue;
                    }
                    catch (SqlException)
                    {
                    }
                    attempt = 0;
                    queue.TryDequeue(out _);
                }
            }
            finally
            {
                writing = 0;
                if (!queue.IsEmpty && Interlocked.CompareExchange(ref writing, 1, 0) == 0)
                    Task.Run(() => WriteQueue());
            }
        }

        private void Write(object payload, Guid syncGuid, Destination destination)
        {
            var envelope = new DataRootObject
            {
                Data = JsonConvert.SerializeObject(payload),
                DataRootType = payload is BusinessCommand ? DataRootType.BusinessCommand : DataRootType.BusinessObject,
                OriginalSyncGuid = syncGuid,
                Version = 2
            };
            var job = DataStringHelper.Compress(JsonConvert.SerializeObject(envelope));
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    foreach (var storeId in GetStores(connection, transaction, payload as BusinessObject, destination))
                    {
                        using (var command = new SqlCommand(SqlInsertHolder, connection, transaction))
                        {
                            command.Parameters.AddWithValue("@StoreID", storeId);
                            command.Parameters.AddWithValue("@Job", job);
                            command.Parameters.AddWithValue("@SyncGuid", syncGuid);
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// One store, the listed stores, every store, or the stores whose global catalog holds the
        /// job's rows; central for a store's jobs.
        /// </summary>
        private IEnumerable<int> GetStores(SqlConnection connection, SqlTransaction transaction, BusinessObject businessObject, Destination destination)
        {
            if (destination.IsSingleDestination)
                return new[] { destination.StoreID };
            // A store's holder (the POS's) sends every job to central, which hands it on to the stores.
            if (StoreID != 0)
                return new[] { (int)Destination.Central };
            if (destination.IsStoreGroup)
                return destination.StoreList.Distinct().ToList();
            if (destination.IsGlobalDistribution)
                return ReadIds(new SqlCommand("SELECT [ID] FROM [Store]", connection, transaction));
            if (destination.IsGlobalCatalog && businessObject != null)
            {
                var stores = new List<int>();
                foreach (var job in businessObject.Jobs)
                {
                    var command = new SqlCommand("SELECT [StoreId] FROM [GlobalCatalog] WHERE [SyncGuid] = @SyncGuid AND [TableName] = @TableName AND [IsActive] = 1", connection, transaction);
                    command.Parameters.AddWithValue("@SyncGuid", job.SyncGuid);
                    command.Parameters.AddWithValue("@TableName", job.Table);
                    stores.AddRange(ReadIds(command));
                }
                return stores.Distinct().ToList();
            }
            return new int[0];
        }

        private static List<int> ReadIds(SqlCommand command)
        {
            var ids = new List<int>();
            using (command)
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    ids.Add(Convert.ToInt32(reader.GetValue(0)));
            }
            return ids;
        }
    }
}
