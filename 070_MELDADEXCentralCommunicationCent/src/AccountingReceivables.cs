/*
 * Exposes a web extension that runs accounts-receivable business actions sent as HTTP requests. A
 * POST body is decompressed if needed and parsed as a JSON ServiceRequest. For the "exec" action
 * the body's Type picks a business object, and its Action picks Select, Get, Post or PostAsync.
 * Each of these turns the request's byte payloads back into objects with ObjectEncoderInternal,
 * calls the object and puts the serialized result into ServiceResponse.Data, which is returned as
 * JSON. Every handler shares one lazily built ServiceContext, and the PostAsync handler also
 * stores its BackgroundWorker in a field.
 */
using Newtonsoft.Json;
using System;
using System.Composition;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MELDADEX.APP.BO;
using MELDADEX.APP.Service.Shared;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.Utilities;
using MELDADEX.APP.Common;
using MELDADEX.RMS.AR.BO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;
using Microsoft.AspNetCore.Http;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.DB;
using System.ComponentModel;

namespace MELDADEX.Central.Communication.Central.ApiExtension.AR
{
    /// <summary>
    /// Exported through the composition framework as an IRMHFlashApiExtension, so the host can
    /// discover it without a direct reference.
    /// </summary>
    [Export(typeof(IRMHFlashApiExtension))]
    public class CentralBOMExtension : MELDADEXFlashApiExtensionBase
    {
        /// <summary>
        /// Built on first use by the Context property and reused for every later request on this
        /// instance.
        /// </summary>
        private ServiceContext _context = null;
        /// <summary>
        /// Replaced by each PostAsync call, so it only ever holds the worker of the most recent
        /// call.
        /// </summary>
        private BackgroundWorker worker;

        public CentralBOMExtension() : base()
        {
        }

        #region Properties

        /// <summary>
        /// On first access, creates the ServiceContext from the base class's ConnectionString and
        /// attaches the module to its inner context, so objects from ActionFactory can work with
        /// it. Later reads return the same instance.
        /// </summary>
        private ServiceContext Context
        {
            get
            {
                if (_context == null)
                {
                    _context = new ServiceContext(ConnectionString);

                    // Attach the accounts receivable module
                    ContextBuilder builder = new ContextBuilder();
                    builder.BuildModule(_context.Context);

                    ObjectEncoder.POSAddIn = true;
                    AppSettings appset = new AppSettings(ConnectionString);
                }

                return _context;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// A fixed name and GUID identify this extension to the host.
        /// </summary>
        public override string Name
        {
            get
            {
                return "RMHCAR";
            }
        }

        public override Guid ExtensionGuid
        {
            get { return new Guid("{D398FEF8-8BB5-435D-BC92-708CCEC95AC6}"); }
        }

        #endregion

        #region Protected Interface Functions
        /// <summary>
        /// Compares the action exactly, case included, unlike the POST path. Only "ping" answers,
        /// with "1". Any other GET action gets 404.
        /// </summary>
        protected override async Task<MELDADEXHttpResponse> OnExecuteGetAction(string action, HttpContext context)
        {
            if (action == "ping")
            {
                return CreateResponse("1");
            }

            return CreateResponse(HttpStatusCode.NotFound);
        }

        protected override async Task<MELDADEXHttpResponse> OnExecutePostAction(string action, HttpContext context)
        {
            try
            {
                string body = await GetBodyContent(context);
                string compressedContent = body;
                string content = compressedContent;

                // A body that is not compressed is used as it is.
                if (DataStringHelper.IsCompressed(content))
                {
                    content = DataStringHelper.Decompress(content);
                }

                // Lowercased so that "Exec" or "EXEC" also match.
                string ac = action.ToLower();

                if (ac == "exec")
                {
                    // Reading Context here builds the shared context on the first request, before
                    // the body is parsed.
                    ServiceContext context2 = Context;

                    // Deserialize request
                    ServiceRequest sr = JsonConvert.DeserializeObject<ServiceRequest>(content);
                    // A body holding just a JSON null yields no request and gets 400.
                    if (sr == null)
                    {
                        return CreateResponse(HttpStatusCode.BadRequest);
                    }

                    // Get the business object
                    aoBase obj = ActionFactory.GetObject(sr.Type, context2.Context);

                    ServiceResponse svr = null;

                    // If obj does not implement the interface an action needs, "as" gives null and
                    // the handler throws. Select, Get and PostAsync let that reach the catch
                    // below, giving 417. Post instead turns it into a response.
                    switch (sr.Action)
                    {
                        case RequestType.Select:
                            svr = Select(sr, obj as IActionSelect);
                            break;

                        case RequestType.Get:
                            svr = Get(sr, obj as IActionGet);
                            break;

                        case RequestType.Post:
                            svr = Post(sr, obj as IActionPost);
                            break;
                        case RequestType.PostAsync:
                            svr = PostAsync(sr, obj as IActionPostAsync);
                            break;
                        default:
                            return CreateResponse(HttpStatusCode.BadRequest);
                    }

                    // Every handler shown returns a response object, so in practice only actions
                    // other than "exec" fall through to 404.
                    if (svr != null)
                    {
                        string s = JsonConvert.SerializeObject(svr);
                        return CreateResponse(s);
                    }
                }
                return CreateResponse(HttpStatusCode.NotFound);
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed JSON, a payload that cannot be deserialized or an
                // exception from a handler, is logged and answered with 417.
                Logger.Error(ex);
                return CreateResponse(HttpStatusCode.ExpectationFailed);
            }
        }

        /// <summary>
        /// OnInitialize will be called after a extension is constructed.
        /// </summary>
        /// <param name="argument"></param>
        protected override void OnInitialize(MELDADEXFlashExtensionInitArgument argument)
        {
            // Only forwards to the base class, so initialization is unchanged.
            base.OnInitialize(argument);
        }
        #endregion

        #region Action Implementation
        /// <summary>
        /// Query and Record are optional, and a missing one reaches the action as null. The query
        /// bytes must decode to an rrTableQuery, otherwise the cast throws.
        /// </summary>
        private ServiceResponse Select(ServiceRequest req, IActionSelect act)
        {
            if (act == null)
            {
                throw new ApplicationException(ResAppText.ErrorCreateObject(req.Type));
            }

            rrTableQuery query = null;

            // Deserialize record
            if (req.Query != null)
            {
                query = (rrTableQuery)ObjectEncoderInternal.Deserialize(req.Query);
            }

            object record = null;
            if (req.Record != null)
            {
                record = ObjectEncoderInternal.Deserialize(req.Record);
            }

            // Call RMS
            ServiceResponse svr = new ServiceResponse();
            svr.Data = ObjectEncoderInternal.Serialize(
                   act.Select(query, record, req.Key, req.Param));

            return svr;
        }

        /// <summary>
        /// Uses only Key and Param. Any Query or Record in the request is ignored.
        /// </summary>
        private ServiceResponse Get(ServiceRequest req, IActionGet act)
        {
            if (act == null)
            {
                throw new ApplicationException(ResAppText.ErrorCreateObject(req.Type));
            }

            // Call RMS
            ServiceResponse svr = new ServiceResponse();
            svr.Data = ObjectEncoderInternal.Serialize(
                   act.Get(req.Key, req.Param));

            return svr;
        }

        /// <summary>
        /// Unlike the other handlers, failures here, including a missing IActionPost, are caught
        /// and the serialized exception is returned in Data. The caller then gets a normal response
        /// and must tell a result from an exception.
        /// </summary>
        private ServiceResponse Post(ServiceRequest req, IActionPost act)
        {
            ServiceResponse svr = new ServiceResponse();
            try
            {
                if (act == null)
                {
                    throw new ApplicationException(ResAppText.ErrorCreateObject(req.Type));
                }

                // Deserialize record
                object record = null;
                if (req.Record != null)
                {
                    record = ObjectEncoderInternal.Deserialize(req.Record);
                }

                // Call RMS
                
                svr.Data = ObjectEncoderInternal.Serialize(
                       act.Post(record, req.Key, req.Param));
                return svr;
            }
            catch (Exception ex)
            {
                svr.Data = ObjectEncoderInternal.Serialize(ex);
                return svr;
            }
        }

        /// <summary>
        /// The query is passed on as a plain object without a cast. A new BackgroundWorker that
        /// allows cancellation and progress reports is wrapped in a DatabaseWorker and handed to
        /// the action, so the action can report through it.
        /// </summary>
        private ServiceResponse PostAsync(ServiceRequest req, IActionPostAsync act)
        {
            if (act == null)
            {
                throw new ApplicationException(ResAppText.ErrorCreateObject(req.Type));
            }

            // Deserialize record
            object record = null;
            object query = null;
            if (req.Record != null)
            {
                record = ObjectEncoderInternal.Deserialize(req.Record);
            }
            if (req.Query != null)
            {
                query = ObjectEncoderInternal.Deserialize(req.Query);
            }
            
            // New Background worker for excution
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;

            // Call RMS
            ServiceResponse svr = new ServiceResponse();
            svr.Data = ObjectEncoderInternal.Serialize(
                   act.PostAsync(record, query, req.Param, new DatabaseWorker(worker)));
            return svr;

        }

        #endregion
    }

    public static class ObjectEncoderInternal
    {
        /// <summary>
        /// A null object becomes null bytes, so an action that returns null leaves Data null.
        /// </summary>
        public static byte[] Serialize(object obj)
        {
            if (obj != null)
            {
                using (var ms = new System.IO.MemoryStream())
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(ms, obj);
                    return ms.ToArray();
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Null bytes give null. The type binder is attached only while POSAddIn is true, which is
        /// its starting value.
        /// </summary>
        public static object Deserialize(byte[] obj)
        {
            if (obj != null)
            {
                using (var ms = new System.IO.MemoryStream(obj))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    if (POSAddIn)
                    {
                        formatter.Binder = new ObjectBinder();
                    }
                    return formatter.Deserialize(ms);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Static and shared by every Deserialize call in the process, so changing it affects all
        /// requests at once.
        /// </summary>
        public static Boolean POSAddIn = true;

        /// <summary>
        /// Limits the types BinaryFormatter may create to the fixed list below. Record bytes go
        /// through the same binder, so a record whose data names a type outside the list fails as
        /// well.
        /// </summary>
        internal class ObjectBinder : SerializationBinder
        {
            // The types a request's bytes carry: its query (rrTableQuery) and the types it holds.
            private static readonly Type[] RequestTypes = { typeof(rrTableQuery), typeof(rrSelectQuery), typeof(rrQueryOrderEntrySql), typeof(rrFilterConditionSql), typeof(rrFilterComparisionOperator), typeof(rrFilterSelectionsSql), typeof(rrTableRelationType) };

            /// <summary>
            /// Builds an assembly-qualified name, for example "T, A" from typeName T and
            /// assemblyName A. If the type cannot be resolved, Type.GetType gives null, IndexOf
            /// returns -1 and the type is rejected with a SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
                if (Array.IndexOf(RequestTypes, type) < 0)
                {
                    throw new SerializationException(String.Format("{0} is not a type a request carries.", typeName));
                }
                return type;
            }
        }

        /// <summary>
        /// Tries to load the requested assembly by its full name and ignores any load failure. If
        /// loading fails, it returns the executing assembly instead.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                Assembly myAssembly = Assembly.Load(args.Name);
                if (myAssembly != null)
                {
                    return myAssembly;
                }
            }
            catch
            {
            }

            return Assembly.GetExecutingAssembly();
        }

    }

}
