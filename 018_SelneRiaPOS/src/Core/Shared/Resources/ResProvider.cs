/*
 * Static facade over one IResources implementation held in a public field that the host assigns.
 * Every call forwards to it when it is set and otherwise returns a neutral value: an empty string,
 * false or null. Code that looks up resources before the field is assigned therefore keeps running
 * without an exception.
 */
using System.Reflection;

namespace SelneRia.POS.Core.Shared.Resources
{
    /// <summary>
    /// Обёртчик над имплементацией ресов внутри POS
    /// </summary>
    public static class ResProvider
    {
        /// <summary>
        /// Объект имплементации ресов
        /// </summary>
        public static IResources resoursesImpl;

        ///<inheritdoc cref="IResources.GetString"/>
        public static string GetString(string name)
        {
            // With RHResourcesImpl a missing entry also comes back as an empty string, so callers
            // that must tell "not set up" from "not found" use IsContains.
            if (resoursesImpl != null)
                return resoursesImpl.GetString(name);
            
            return string.Empty;
        }
        
        ///<inheritdoc cref="IResources.IsContains"/>
        public static bool IsContains(string name)
        {
            if (resoursesImpl != null)
                return resoursesImpl.IsContains(name);
            
            return false;
        }
        ///<inheritdoc cref="IResources.GetObject"/>
        public static object GetObject(string name)
        {
            if (resoursesImpl != null)
                return resoursesImpl.GetObject(name);

            return null;
        }
        ///<inheritdoc cref="IResources.GetAssembly"/>
        public static Assembly GetAssembly()
        {
            if (resoursesImpl != null)
                return resoursesImpl.GetAssembly();
            
            return null;
        }
    }
}
