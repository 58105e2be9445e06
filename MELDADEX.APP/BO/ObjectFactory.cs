using System;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// Makes business objects for a context, and module builders named by type.
    /// </summary>
    public static class ObjectFactory
    {
        public static T GetObject<T>(IBusinessContext context) where T : class
        {
            return (T)GetObject(typeof(T), context);
        }

        public static object GetObject(Type type, IBusinessContext context)
        {
            if (type == null) throw new ArgumentNullException("type");
            return Activator.CreateInstance(type, context);
        }

        /// <summary>
        /// The object of an assembly-qualified type name, made with its parameterless
        /// constructor; an unknown type throws.
        /// </summary>
        public static object GetObject(string type)
        {
            return Activator.CreateInstance(Type.GetType(type, true));
        }

        /// <summary>
        /// Like GetObject, but null for a type that cannot be found or made.
        /// </summary>
        public static object GetObjectSafe(string type)
        {
            try
            {
                Type t = string.IsNullOrEmpty(type) ? null : Type.GetType(type, false);
                return t == null ? null : Activator.CreateInstance(t);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
