/*
 * Exposes one lazily created GVServerJobBuilder through the static Instance property; the class
 * has no other members.
 */
using System.Runtime.CompilerServices;

namespace MELDADEX.Central.Communication.Central.ApiExtension.GV.Helpers
{
    public class GVServerJobBuilder
    {
        static GVServerJobBuilder instance = null;

        public static GVServerJobBuilder Instance
        {
            get
            {
                // The object is created only on the first read that finds the field null; later
                // reads return that stored object.
                if (instance == null)
                {
                    instance = new GVServerJobBuilder();
                }
                return instance;
            }
        }
    }
}
