/*
 * Copies values from one object to another by reflection, matching public properties by name and
 * exact type and writing each match the target can set.
 */
using System.Reflection;

namespace ZenvoZo
{
    public class Helpers
    {
        public class PropertyCopier<TParent, TChild> where TParent : class where TChild : class
        {
            public static void Copy(TParent parent, TChild child)
            {
                // Runtime types are used, so properties declared only on derived classes are
                // copied too; a null argument throws here.
                var parentProperties = parent.GetType().GetProperties();
                var childProperties = child.GetType().GetProperties();

                foreach (var parentProperty in parentProperties)
                {
                    foreach (var childProperty in childProperties)
                    {
                        // Types must be identical, so an int source property is not copied into a
                        // nullable int target.
                        if (parentProperty.Name == childProperty.Name && parentProperty.PropertyType == childProperty.PropertyType)
                        {
                            if(childProperty.CanWrite == true)
                            {
                                childProperty.SetValue(child, parentProperty.GetValue(parent));
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
