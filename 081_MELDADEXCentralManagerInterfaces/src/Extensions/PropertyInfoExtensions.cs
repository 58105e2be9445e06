/*
 * Compiles expression trees into delegates that read or write a property through object-typed
 * parameters. Callers can then get or set a property known only by its PropertyInfo without
 * calling reflection each time. Compiling is costly, so callers benefit from keeping the
 * delegates.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace MELDADEX.Central.Manager.Interfaces.Extensions
{
    public static class PropertyInfoExtensions
    {
        public static Func<object, object> CreateGetter(this PropertyInfo pi, bool canBeReadOnly = true)
        {
            // Returns null rather than a getter when the property is null or has no getter. It
            // also returns null for a property without a setter when canBeReadOnly is false.
            if (pi == null || !pi.CanRead)
            {
                return null;
            }

            if (!canBeReadOnly && !pi.CanWrite)
            {
                return null;
            }

            var typt = typeof(object);
            var instance = Expression.Parameter(typt, "i");
            // TypeAs gives null for an instance that is not of the declaring type, so reading the
            // property then throws. TypeAs to object on the result boxes value-type properties.
            var typedDeclaringType = Expression.TypeAs(instance, pi.DeclaringType);
            var property = Expression.Property(typedDeclaringType, pi);
            var typedResult = Expression.TypeAs(property, typt);

            return Expression.Lambda<Func<object, object>>(typedResult, instance).Compile();
        }

        public static Action<object, object> CreateSetter(this PropertyInfo pi)
        {
            // A property without a setter gets null instead of a setter.
            if (!pi.CanWrite)
            {
                return null;
            }

            var typt = typeof(object);

            var instance = Expression.Parameter(typt, "i");
            var argument = Expression.Parameter(typt);

            // Both Convert steps cast at call time: a wrong instance type, or a value that cannot
            // convert to the property type, throws InvalidCastException.
            var typedDeclaringType = Expression.Convert(instance, pi.DeclaringType);
            var property = Expression.Property(typedDeclaringType, pi.Name);
            var argumentResult = Expression.Convert(argument, pi.PropertyType);

            var assignmentExpression = Expression.Assign(property, argumentResult);

            return Expression.Lambda<Action<object, object>>(assignmentExpression, instance, argument).Compile();
        }
    }
}
