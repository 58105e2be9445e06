/*
 * Generic delegate that takes a reference-type lookup object and a string parameter and returns
 * nothing.
 */
namespace MELDADEX.APP.Forms
{
    public delegate void LookupFormHandler<T>(T lookup, string param) where T : class;
}
