/*
 * Scoped flash command named "UpdateBOGroupStatus" that deserializes its JSON parameter into a
 * feedback BO group parameter and reports success.
 */
namespace MELDADEX.Central.Communication.Central.Extension.Worksheet
{
    using MELDADEX.Communication.Flash.Components;
    using MELDADEX.Communication.Flash.Components.Commands;
    using MELDADEX.Central.Communication.Central.Extension.Worksheet.Arguments;
    using MELDADEX.Framework.Attributes;
    using MELDADEX.Framework.DependencyInjection;
    using System.Threading.Tasks;
    using Newtonsoft.Json;

    /// <summary>
    /// The scoped lifetime gives one instance of the command per dependency-injection scope.
    /// </summary>
    [MELDADEXFactory(typeof(UpdateWorksheetStatusCommand), Lifetime.Scoped)]
    public class UpdateWorksheetStatusCommand : MELDADEXFlashCommandProcessor<UpdateWorksheetStatusCommandInitArgument>
    {
        public UpdateWorksheetStatusCommand() { }

        public override string CommandName { get { return "UpdateBOGroupStatus"; } }


        /// <summary>
        /// Returns true whenever deserialization completes. Malformed JSON makes JsonConvert throw,
        /// so the returned task faults rather than yielding false.
        /// </summary>
        protected override async Task<bool> OnProcess(string parameter)
        {
            // parameter is an MELDADEXFeedbackBOGroupParameter Json object; deserialise it
            var feedbackBOGroupStatusParameter = JsonConvert.DeserializeObject<MELDADEXFeedbackBOGroupParameter>(parameter);

            return true;
             
        }
    }
}
