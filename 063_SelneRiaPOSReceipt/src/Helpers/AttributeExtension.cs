using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SelneRia.POS.Receipt.Helpers
{
    /// <summary>
    /// General extension methods for Attributes
    /// </summary>
    public static class AttributeExtension
    {
        /// <summary>
        /// Caches shared by all threads: attributes per type and property name, and properties per
        /// type and attribute type.
        /// </summary>
        static ConcurrentDictionary<Type, ConcurrentDictionary<string, List<Attribute>>> typeDictionary = new ConcurrentDictionary<Type, ConcurrentDictionary<string, List<Attribute>>>();
        static ConcurrentDictionary<Type, ConcurrentDictionary<Type, List<PropertyInfo>>> attributeDictionary = new ConcurrentDictionary<Type, ConcurrentDictionary<Type, List<PropertyInfo>>>();
        /// <summary>
        /// Gets a collection of all attributes for a property name from the given type
        /// </summary>
        /// <typeparam name="T">Type - Type to look for the property name</typeparam>
        /// <param name="target">Object - Source Target type</param>
        /// <param name="propertyName">String - Name of the Property to get a list of Attributes for</param>
        /// <returns>List of Attributes</returns>
        public static List<Attribute> GetAttribute<T>(this T target, string propertyName)
        {
            // propertyName must name a public property, because the lookup below reads info.Name.
            PropertyInfo info = target.GetType().GetProperty(propertyName);
            return GetAttribute(target, info);
        }

        /// <summary>
        /// Gets a collection of all attributes for a property expression from the given type
        /// </summary>
        /// <typeparam name="T">Type - Type to look for the property</typeparam>
        /// <param name="target">Object - Source Target type</param>
        /// <param name="getter">Expression - Property getter to get a list of Attributes for</param>
        /// <returns>List of Attributes</returns>
        public static List<Attribute> GetAttribute<T>(this T target, Expression getter)
        {            
            PropertyInfo info = GetProperty(target, getter);
            return GetAttribute(target, info);
        }

        /// <summary>
        /// Gets a collection of all attributes for a given PropertyInfo from the given type
        /// </summary>
        /// <typeparam name="T">Type - Type to look for the PropertyInfo</typeparam>
        /// <param name="target">Object - Source Target type</param>
        /// <param name="info">PropertyInfo to get a list of Attributes for</param>
        /// <returns>List of Attributes</returns>
        public static List<Attribute> GetAttribute<T>(this T target, PropertyInfo info)
        {
            // Keys the cache by the runtime type, not by T.
            return GetAttribute(target.GetType(), info);
        }
         
        /// <summary>
        /// Gets a collection of all attributes for a given PropertyInfo from the given Type
        /// </summary>
        /// <param name="type">Type - Type to look for the PropertyInfo</param>
        /// <param name="info">PropertyInfo to get a list of Attributes for</param>
        /// <returns>List of Attributes</returns>
        public static List<Attribute> GetAttribute(this Type type, PropertyInfo info)
        {
            // Two racing callers may each create the inner dictionary. Losing one only means the
            // attributes are read again.
            if (!typeDictionary.ContainsKey(type))
            {
                typeDictionary[type] = new ConcurrentDictionary<string, List<Attribute>>();
            }
            ConcurrentDictionary<string, List<Attribute>> attributeList = typeDictionary[type];
            if (attributeList.ContainsKey(info.Name))
            {
                return attributeList[info.Name];
            }
            else
            {
                // The cached list instance is handed to every caller, so callers must not modify
                // it.
                List<Attribute> attr = info.GetCustomAttributes(false).Cast<Attribute>().ToList();
                attributeList[info.Name] = attr;
                return attr;
            }
        }

        /// <summary>
        /// Gets the PropertyInfo from the specified Type by its Expression Getter
        /// </summary>
        /// <typeparam name="T">Type - Type to look for the PropertyInfo</typeparam>
        /// <param name="target">Target object</param>
        /// <param name="selector">Property = () => Target.Property</param>
        /// <returns>PropertyInfo</returns>
        /// <exception cref="InvalidOperationException">When the Expression is not a MemberAccess</exception>
        public static PropertyInfo GetProperty<T>(this T target, Expression selector)
        {
            Expression body = selector;
            // Accepts a lambda or a bare expression. Any body that is not a member access throws.
            // A field access fails the PropertyInfo cast.
            if (body is LambdaExpression)
            {
                body = ((LambdaExpression)body).Body;
            }
            switch (body.NodeType)
            {
                case ExpressionType.MemberAccess:
                    return (PropertyInfo)((MemberExpression)body).Member;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        ///  Gets a listof PropertyInfo by a specific Attribute for the given type
        /// </summary>
        /// <typeparam name="TAttribue">Type of Attribute - used to get the list of PropertyInfo</typeparam>
        /// <param name="type">Type of the target object</param>
        /// <returns>PropertyInfo List</returns>
        public static List<PropertyInfo> GetPropertiesByAttribute<TAttribue>(this Type type)
            where TAttribue: Attribute
        {
            Type tDesiredAttribute = typeof(TAttribue);

            if (!attributeDictionary.ContainsKey(type))
            {
                // Builds the lists for every attribute type of the type at once. A type without
                // the attribute gets a new empty list on each call.
                type.BuildType();
            }
            if (attributeDictionary[type].ContainsKey(tDesiredAttribute))
            {
                return attributeDictionary[type][tDesiredAttribute];
            }
            return new List<PropertyInfo>();
        }

        /// <summary>
        /// Builds the Attribute/Property dictionaries for the given Type
        /// </summary>
        /// <param name="type">Type to build the Dictionary for</param>
        private static void BuildType(this Type type)
        {
            ConcurrentDictionary<Type, List<PropertyInfo>> attributes = new ConcurrentDictionary<Type, List<PropertyInfo>>();
            attributeDictionary[type] = attributes;
            // Public properties only. A property carrying the same attribute type twice is listed
            // twice.
            foreach (PropertyInfo pi in type.GetProperties())
            {
                foreach (Attribute attr in type.GetAttribute(pi))
                {
                    Type tAttribute = attr.GetType();
                    if (!attributes.ContainsKey(tAttribute))
                    {
                        attributes[tAttribute] = new List<PropertyInfo>();
                    }
                    attributes[tAttribute].Add(pi);
                }
            }
        }
    }
}
