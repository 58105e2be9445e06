/*
 * Copies public property values from one object to another by reflection. For each source
 * property, PropertyCopier scans the target's properties and writes the value into the first
 * writable property with the same name and exact type.
 */
using SelneRia.POS.Contracts;
using SelneRia.POS.Contracts.CoreInterfaces;
using SelneRia.POS.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Data.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Models;
using SelneRia.POS.Core.Shared.Services.LayawayBillPayment;
using SelneRia.POS.Core.Shared.Contracts.DataAccess.Models;
using System.Reflection;

namespace ZenvoZo
{
    public class Helpers
    {
        public class PropertyCopier<TParent, TChild>
                    where TParent : class
                    where TChild : class
        {
            public static void Copy(TParent parent, TChild child)
            {
                // Runtime types are used, so properties of the concrete class behind TParent are
                // found too. A null argument throws here.
                PropertyInfo[] parentProperties = parent.GetType().GetProperties();
                PropertyInfo[] childProperties = child.GetType().GetProperties();

                foreach (var parentProperty in parentProperties)
                {
                    foreach (var childProperty in childProperties)
                    {
                        // Types must match exactly; an int source never fills a long or nullable
                        // target.
                        if (parentProperty.Name == childProperty.Name && parentProperty.PropertyType == childProperty.PropertyType)
                        {
                            if (childProperty.CanWrite)
                            {
                                childProperty.SetValue(child, parentProperty.GetValue(parent));
                                // An exception from any getter or setter propagates, leaving
                                // earlier properties already copied.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
