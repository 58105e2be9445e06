/*
 * MEF exports this server extension, which accepts posted item data and queues it as an add job
 * for distribution. ExecuteAction answers every request with 404. ExecutePostAction passes only
 * the "postitem" action to PostItem and waits for its result. PostItem sets up DataFactory on
 * first use from ConnectionString, unpacks and deserializes the payload, builds a job from an XML
 * rule file, and hands it to DataFactory.
 */
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.Communication.ObjectFactory;
using MELDADEX.Central.Communications.Common.Extensions;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEXDemoCentralServerUpdateItemExtensionV2.DTO;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MELDADEXDemoCentralServerUpdateItemExtensionV2
{
    /// <summary>
    /// The Export attribute lets MEF composition find this class as an IRMHCServerExtension.
    /// </summary>
    [Export(typeof(IRMHCServerExtension))]
    public class CentralWebApiExtension : IRMHCServerExtension, IRMHCServerExtensionSupportDatabase
    {
        public string Name => "demoextension";

        public string ConnectionString { get; set; }

        public HttpResponseMessage ExecuteAction(HttpRequestMessage request, string action)
        {
            return request.CreateResponse(HttpStatusCode.NotFound);
        }

        public HttpResponseMessage ExecutePostAction(HttpRequestMessage request, string action, string jsonJob)
        {
            // ToLower makes the action match case-insensitive, so "PostItem" is accepted too.
            if (action.ToLower() == "postitem")
            {
                // The interface method is synchronous, so the async work runs on the thread pool
                // and GetResult blocks on it, rethrowing any exception unwrapped.
                return Task.Run(async () =>
                {
                    return await PostItem(request, jsonJob);
                }).GetAwaiter().GetResult();
            }

            return request.CreateResponse(HttpStatusCode.NotFound);
        }

        private async Task<HttpResponseMessage> PostItem(HttpRequestMessage request, string jsonJob)
        {
            // ConnectionString is read only here, on the first post that finds DataFactory
            // uninitialized.
            if (!DataFactory.IsInitialized)
            {
                DataFactory.Initialize(ConnectionString, 0);
                SyncGuidHelpers.StoreId = 0;
            }

            // Plain JSON passes through unchanged.
            if (DataStringHelper.IsCompressed(jsonJob))
            {
                jsonJob = DataStringHelper.Decompress(jsonJob);
            }

            var itemPost = JsonConvert.DeserializeObject<ItemPostDTO>(jsonJob);

            // A "null" body or a missing ItemModel is rejected, but a missing ItemExtModel is not
            // checked.
            if (itemPost == null || itemPost.ItemModel == null)
            {
                return new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent("Cannot deserialize item") };
            }

            // The rule file path is fixed relative to the application's base directory.
            var generationRulePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Extensions\MELDADEXDemoCentralServerUpdateItemExtensionV2\RuleFiles\Item.xml");

            var syncGuid = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();

            var foreignKeyHolder = new MELDEZOServerForeignKeyHolder();

            foreignKeyHolder.SetForeignKey(itemPost.ItemExtModel, itemPost.ItemModel);

            using (var generator = new MELDEZOJobGenerator(foreignKeyHolder))
            {
                var job = generator.GenerateJob(generationRulePath, JobOperation.Add, DataFactory.OriginalSource, new object[] { itemPost.ItemModel, itemPost.ItemExtModel });

                // Queued, not applied, so the caller gets 202 rather than 200.
                await DataFactory.AddJobToHolder(job, syncGuid, Destination.GlobalDistribution, null, null);
            }


            return request.CreateResponse(HttpStatusCode.Accepted);
        }
    }
}
