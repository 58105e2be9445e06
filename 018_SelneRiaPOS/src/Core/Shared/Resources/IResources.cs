/*
 * Contract for looking up named strings and objects, checking whether a name exists, and exposing
 * an Assembly.
 */
using System.Reflection;

namespace SelneRia.POS.Core.Shared.Resources
{
    public interface IResources
    {
        string GetString(string name);
        bool IsContains(string name);
        object GetObject(string name);
        Assembly GetAssembly();
    }
}
