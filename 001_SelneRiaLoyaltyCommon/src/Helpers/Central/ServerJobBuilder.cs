/*
 * JobBuilder whose only change is the holder helper: prerequisite jobs built during Build are
 * compressed and registered through ServerHolderHelper.
 */
using SelneRia.Loyalty.Common.Helpers.Central;
using MELDADEX.Central.ObjectFactory;
using MELDADEX.Central.ObjectFactory.SchemaObjects.Serialization;

namespace SelneRia.Loyalty.Common.Helpers.Central
{
    public class ServerJobBuilder : JobBuilder
    {
        private static ServerJobBuilder instance;

        public static ServerJobBuilder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ServerJobBuilder();
                }
                return instance;
            }
        }

        /// <summary>
        /// Build calls this hook on its own instance, so recursive prerequisite builds also use the
        /// server holder.
        /// </summary>
        protected override HolderHelper GetHolderHelper()
        {
            return ServerHolderHelper.Instance;
        }
    }
}
