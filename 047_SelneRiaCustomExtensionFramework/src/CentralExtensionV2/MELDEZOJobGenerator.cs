using MELDADEX.Central.Communication.Generators;
using System.Data.SqlClient;

namespace SelneRia.CustomExtension.Framework.CentralExtensionV2
{
    /// <summary>
    /// The job generator of the custom extensions: the jobs of a rule file for their models, each
    /// model taken by the rule file's job of its table, which is named after the model's type
    /// (LoyaltyModel: Loyalty). Foreign keys are looked up through the connection.
    /// </summary>
    public class MELDEZOJobGenerator : MELDEZOServerJobGenerator
    {
        public MELDEZOJobGenerator(SqlConnection connection)
            : base(connection)
        {
        }

        protected override string GetTableName(object model)
        {
            var name = model.GetType().Name;
            return name.EndsWith("Model") && name.Length > 5 ? name.Substring(0, name.Length - 5) : name;
        }
    }
}
