/*
 * Caches reflection results for each runtime type: the custom attributes of each property, keyed
 * by property name, and the properties grouped by attribute type. Every GetAttribute overload ends
 * in the Type/PropertyInfo overload, which reads attributes once per property and then serves them
 * from typeDictionary. GetPropertiesByAttribute fills attributeDictionary once per type through
 * BuildType, which reads its attributes through that same first cache.
 */
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Helpers
{
    public static  class AttributeExtension
    {
        static ConcurrentDictionary<Type, ConcurrentDictionary<string, List<Attribute>>> typeDictionary
            = new ConcurrentDictionary<Type, ConcurrentDictionary<string, List<Attribute>>>();
        public static List<Attribute> GetAttribute<T>(this T target, string propertyName)
        {
            var info = target.GetType().GetProperty(propertyName);
            // Type.GetProperty returns null when no public property has this name, so the later
            // info.Name access throws a NullReferenceException.
            return GetAttribute<T>(target, info);
        }
        public static List<Attribute> GetAttribute<T>(this T target, Expression getter)
        {
            var property = GetProperty<T>(target, getter);
            return GetAttribute<T>(target, property);
        }
        public static List<Attribute> GetAttribute<T>(this T target, PropertyInfo info)
        {
            // The cache key is the runtime type of target, not T, so a subclass instance passed as
            // its base type gets its own entry.
            return GetAttribute(target.GetType(), info);
        }
        public static List<Attribute> GetAttribute(this Type type, PropertyInfo info)
        {
            if(!typeDictionary.ContainsKey(type))
            {
                typeDictionary[type] = new ConcurrentDictionary<string, List<Attribute>>();
            }
            var dictionary = typeDictionary[type];
            // Entries are keyed by property name only, so the first PropertyInfo read under a name
            // decides the cached list for that type.
            if(dictionary.ContainsKey(info.Name))
            {
                return dictionary[info.Name];
            }
            // Passing false reads only the attributes declared on this property. The same list
            // instance is stored and handed to every caller, so changing it changes the cache.
            var attributes = info.GetCustomAttributes(false).Cast<Attribute>().ToList();
            dictionary[info.Name] = attributes;
            return attributes;
        }

        /// <summary>
        /// Accepts a lambda or a bare expression. For x =&gt; x.Name the body is a member access
        /// and its PropertyInfo is returned. A lambda returning object over a value-type property
        /// has a Convert node as its body and throws InvalidOperationException. A field member
        /// fails the PropertyInfo cast.
        /// </summary>
        public static PropertyInfo GetProperty<T>(this T target, Expression selector)
        {
            Expression body = selector;
            if (body is LambdaExpression)
            {
                body = ((LambdaExpression)body).Body;
            }
            if (body.NodeType == ExpressionType.MemberAccess)
            {
                return (PropertyInfo)((MemberExpression)body).Member;
            }
            throw new InvalidOperationException();
        }

        static ConcurrentDictionary<Type, ConcurrentDictionary<Type, List<PropertyInfo>>> attributeDictionary
            = new ConcurrentDictionary< Type, ConcurrentDictionary<Type, List<PropertyInfo>>>();
        public static List<PropertyInfo> GetPropertiesByAttribute<TAttribue>(this Type type) where TAttribue : Attribute
        {
            var requireAttributeType = typeof(TAttribue);
            if(!attributeDictionary.ContainsKey(type))
            {
                BuildType(type);
            }
            // Lookup is by the exact attribute type, because BuildType groups properties by
            // attribute.GetType(). A subclass of TAttribue is therefore not found under TAttribue,
            // and no match gives a new empty list.
            if(attributeDictionary[type].ContainsKey(requireAttributeType))
            {
                return attributeDictionary[type][requireAttributeType];
            }

            return new List<PropertyInfo>();
        }
        private static void BuildType(this Type type)
        {
            var dictionary = new ConcurrentDictionary<Type, List<PropertyInfo>>();
            // The empty map is stored before the loop fills it, and the ContainsKey check above
            // skips BuildType for any type already present.
            attributeDictionary[type] = dictionary;
            var properties = type.GetProperties();
            foreach (var property in properties)
            {
                foreach (var attribute in type.GetAttribute(property))
                {
                    var achivedType = attribute.GetType();
                    if(!dictionary.ContainsKey(achivedType))
                    {
                        dictionary[achivedType] = new List<PropertyInfo>();
                    }
                    // A property that carries two attributes of one type is added twice to that
                    // type's list.
                    dictionary[achivedType].Add(property);
                }
            }
        }
    }
}
