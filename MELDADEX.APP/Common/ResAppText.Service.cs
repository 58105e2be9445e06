namespace MELDADEX.APP.Common
{
    public static partial class ResAppText
    {
        /// <summary>
        /// The business object of the given type could not be made.
        /// </summary>
        public static string ErrorCreateObject(string type)
        {
            return Text("ERR_CREATE_OBJECT", type);
        }
    }
}
